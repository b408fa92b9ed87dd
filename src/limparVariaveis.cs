/*
 * Resets static game state when a scene starts. The checkpoint, the mount flag, the character
 * lists, the aim signal and the time-trial flag are reset every time. With mainMenuLimpar set, the
 * whole run's progress in CharacterStats is reset as well.
 */
using UnityEngine;
using System.Collections.Generic;

public class limparVariaveis : MonoBehaviour
{
	[HideInInspector]
	public int i;
	
	public bool mainMenuLimpar;
	
	void Start ()
	{
		RealCheckPoint.checkNumber = 0;
		RoboMontariaVazio.montou = false;
		
		// Fresh lists drop any characters carried over from the previous scene.
		ChangeCharacter.characterArray = new List<GameObject>();
		
		ChangeCharacter.deadCharacterArray = new List<GameObject>();
		
		AimControl.sinal = 0;
		
		Relogio.timeTrialOn = false;
		
		if(mainMenuLimpar)
		{
			CharacterStats.menteDidiTempo = 3599;
			CharacterStats.wallETempo = 3599;
			CharacterStats.portalTempo = 3599;
			CharacterStats.megazordTempo = 3599;
			CharacterStats.metalGearTempo = 3599;
			CharacterStats.godzillaTempo = 3599;
			CharacterStats.benderTempo = 3599;
			CharacterStats.optimusPrimeTempo = 3599;
			
			// With umHomem at 0, miltonMuzode's text does not flash.
			CharacterStats.umHomem = 0;
			
			 // liberouModoExtra is read back from PlayerPrefs rather than zeroed, so the saved
			 // unlock survives a new game.
			 CharacterStats.liberouModoExtra = PlayerPrefs.GetFloat("liberouModoExtra");
			
			CharacterStats.encontrouChave = 0;
			// With liberouFaseFinal at 0, marcadorTorreRobótica removes its object.
			CharacterStats.liberouFaseFinal = 0;
			CharacterStats.botasFerro = 0;
			
			CharacterStats.tiro = 0;
			CharacterStats.defesa = 0;
			CharacterStats.numeroItems = 0;
			
			CharacterStats.dinheiro = 0;
			CharacterStats.coolDown = 3;
			
			CharacterStats.passouPrimeiraFase = false;
			
			// Lives start at 2, and motoDead takes one away each time it reloads the level.
			CharacterStats.lifes = 2;
			CharacterStats.firstNumber = 0;
			
			CharacterStats.upgradesColetados = new int[8];
			// estaticasMenteDidi compares creuzaLetters against this same reset string.
			CharacterStats.creuzaLetters = "000000";
			CharacterStats.bossPassword = "00000000";
			
			CharacterStats.foundDidi = false;
			CharacterStats.foundBeto = false;
			CharacterStats.foundAfonso = false;
			
			CharacterStats.betoShield = 0;
			CharacterStats.didiShield = 0;
			CharacterStats.afonsoShield = 0;
			
			CharacterStats.afonsoArmaUp = false;
			CharacterStats.didiArmaUp = false;
			CharacterStats.betoArmaUp = false;
			CharacterStats.municaoUp = false;
			
			CharacterStats.puloDuplo = false;
		}
	}
}
