/*
 * Removes or opens character cages by object name. After 0.6 seconds, a locked cage for an already
 * found character destroys itself. Otherwise, after another 0.6 seconds, a freed cage marks its
 * character found and activates that character from LevelBegin.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PersonagemLocked : MonoBehaviour
{
	[HideInInspector]
	public GameObject jogador;
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.6f);
		if ((gameObject.name == "JaulaDidi" && CharacterStats.foundDidi) || ((gameObject.name == "JaulaAfonso" && CharacterStats.foundAfonso) || (gameObject.name == "JaulaBeto" && CharacterStats.foundBeto)))
		{
			UnityEngine.Object.Destroy(gameObject);
			Debug.Log("morri");
			yield break;
		}
		yield return new WaitForSeconds(0.6f);
		if (gameObject.name == "JaulaDidiLivre")
		{
			CharacterStats.foundDidi = true;
			this.jogador = ((LevelBegin) GameObject.Find("MainCharacters").GetComponent(typeof(LevelBegin))).didi;
		}
		if (gameObject.name == "JaulaBetoLivre")
		{
			CharacterStats.foundBeto = true;
			this.jogador = ((LevelBegin) GameObject.Find("MainCharacters").GetComponent(typeof(LevelBegin))).beto;
		}
		if (gameObject.name == "JaulaAfonsoLivre")
		{
			CharacterStats.foundAfonso = true;
			this.jogador = ((LevelBegin) GameObject.Find("MainCharacters").GetComponent(typeof(LevelBegin))).afonso;
		}
		// Only the three freed-cage names assign jogador. Any other name leaves it null and
		// nothing is activated.
		if (this.jogador != null)
		{
			this.jogador.SetActive(true);
		}
	}
	
	public virtual void Update()
	{
	}
}
