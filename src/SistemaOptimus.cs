using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clears the static party state once, then removes itself, so it affects only the scene it is
/// placed in.
/// </summary>
[System.Serializable]
public class SistemaOptimus : MonoBehaviour
{
	
	public virtual void  Start (){
		while ( ChangeCharacter.characterArray.Count > 0){//Enquanto o characterArray for maior do que 0, quer dizer que tem pelo menos um character, e enquanto ele for, o loop se repete
			ChangeCharacter.characterArray.RemoveAt(0);//Remove o indice 0
		}
		while ( ChangeCharacter.deadCharacterArray.Count > 0){//Enquanto o deadCharacterArray for maior do que 0, quer dizer que tem pelo menos um character, e enquanto ele for, o loop se repete
			ChangeCharacter.deadCharacterArray.RemoveAt(0);
		}//Reseta o estado do jogo, para o characterArray ser criado de novo ao dar start no jogo
		RealCheckPoint.checkNumber = 0;
		RoboMontariaVazio.montou = false;//Reseta o estado da montaria
		// The lists are replaced with new ones after being emptied, so any code that kept the old
		// lists still holds the emptied ones.
		ChangeCharacter.characterArray = new List<GameObject>();
		ChangeCharacter.deadCharacterArray = new List<GameObject>();
		AimControl.sinal = 0;//Faz o offset voltar para o normal
		Object.Destroy(gameObject);
	}
}
