/*
 * Shows the opening dialogue for the character the player controls, but only while the checkpoint
 * counter is zero.
 */
using UnityEngine;
using System.Collections;

public class Level1StartDialogue : MonoBehaviour
{
	
	public IEnumerator Start()
	{
		if(RealCheckPoint.checkNumber != 0)
			yield break;
		// Polls every 0.2 seconds for a Player-tagged object and discards one named
		// CharacterBegin(Clone), so the search goes on until a real character exists.
		while(player == null)
		{
			Debug.Log("Procurando");
			yield return new WaitForSeconds(0.2f);
			if(GameObject.FindWithTag("Player") != null)
			{
				player = GameObject.FindWithTag("Player");
				if(player.name != "CharacterBegin(Clone)")
				{
					Debug.Log("achei");
					break;
				}
				else
				{
					player = null;
				}
			}
		}
		Debug.Log(player.name);
		// A name matching none of the three leaves every dialogue off.
		if(player.name == "Afonso")
			dialogoAfonso.SetActive(true);
		if(player.name == "Beto")
			dialogoBeto.SetActive(true);
		if(player.name == "Didi")
			dialogoDidi.SetActive(true);
	}
	[System.NonSerialized]
	public static bool dialogo;//cutscene inicial passada
	[HideInInspector]
	public GameObject player;
	public GameObject dialogoAfonso;//os 4 de cima são os dialogos de cada personagem
	public GameObject dialogoDidi;
	public GameObject dialogoBeto;
}
