using System;
using System.Collections;
using UnityEngine;
//================================
[System.Serializable]
public class JaulasPrimeiraFase : MonoBehaviour {
//================================
	[HideInInspector]
	public GameObject player;


	/// <summary>
	/// Checks once a second until a player exists that isn't "CharacterBegin(Clone)". A
	/// "RoboMontaria" is swapped for the player it carries. The code then shows the locked-cage
	/// sprites of the two characters the player isn't using. A name other than "Afonso", "Beto" or
	/// "Didi" shows none.
	/// </summary>
	public IEnumerator Start () {

		while(GameObject.FindWithTag("Player") == null || GameObject.FindWithTag("Player").name == "CharacterBegin(Clone)")
			yield return new WaitForSeconds (1f);
		
		player = GameObject.FindWithTag("Player");
		
		if( player.name == "RoboMontaria" ){
			player = (player.GetComponent(typeof(RoboMontariaController)) as RoboMontariaController).player;
		}
		if( player.name == "Afonso"){
			GameObject.Find("BetoLocked").renderer.enabled = true;
			GameObject.Find("DidiLocked2").renderer.enabled = true;
		}
		
		if(player.name == "Beto"){
			GameObject.Find("AfonsoLocked").renderer.enabled = true;
			GameObject.Find("DidiLocked").renderer.enabled = true;
		}
		
		if(player.name == "Didi"){
			GameObject.Find("AfonsoLocked").renderer.enabled = true;
			GameObject.Find("BetoLocked").renderer.enabled = true;
		}

	}

}
