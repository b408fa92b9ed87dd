/*
 * At start this destroys the object when all eight stage times are at or below their rank-S
 * thresholds.
 */
using UnityEngine;

[System.Serializable]
public class PortaRankS : MonoBehaviour
{

	
	public virtual void Start ()
	{
		// If even one time exceeds its threshold, the OR is true and its negation false, so the
		// object remains.
		if (!(CharacterStats.menteDidiTempo > MostradorMelhorTempo.menteDidiRankS || 
		    CharacterStats.portalTempo > MostradorMelhorTempo.portalRankS || 
		    CharacterStats.wallETempo > MostradorMelhorTempo.wallERankS || 
		    CharacterStats.metalGearTempo > MostradorMelhorTempo.metalGearRankS || 
		    CharacterStats.godzillaTempo > MostradorMelhorTempo.godzillaRankS || 
		    CharacterStats.benderTempo > MostradorMelhorTempo.benderRankS || 
		    CharacterStats.megazordTempo > MostradorMelhorTempo.megazordRankS ||
		    CharacterStats.optimusPrimeTempo > MostradorMelhorTempo.optimusPrimeRankS)) {
			Destroy (gameObject);
		}
	}
}
