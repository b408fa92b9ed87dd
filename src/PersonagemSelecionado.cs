/*
 * Runs when a character is picked. It clears the three found flags, marks the chosen one as found
 * and records it in firstNumber. It then stops the menu music, blinks the Preto renderer, shows
 * its first child, and loads the intro level two seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PersonagemSelecionado : MonoBehaviour
{
	public bool afonso;
	public bool didi;
	public bool beto;
	public virtual IEnumerator Start()
	{
		CharacterStats.foundAfonso = false;
		CharacterStats.foundDidi = false;
		CharacterStats.foundBeto = false;
		// If several flags are set, beto, checked last, decides firstNumber, while each of them
		// still sets its found flag.
		if (afonso)
		{
			CharacterStats.firstNumber = 0;
			CharacterStats.foundAfonso = true;
		}
		if (didi)
		{
			CharacterStats.firstNumber = 1;
			CharacterStats.foundDidi = true;
		}
		if (beto)
		{
			CharacterStats.firstNumber = 2;
			CharacterStats.foundBeto = true;
		}
		Destroy(GameObject.Find("Musica"));
		audio.Play();
		// Three off/on toggles, 0.1 seconds apart, leave the renderer enabled.
		GameObject.Find("Preto").renderer.enabled = false;
		yield return new WaitForSeconds(0.1f);
		GameObject.Find("Preto").renderer.enabled = true;
		yield return new WaitForSeconds(0.1f);
		GameObject.Find("Preto").renderer.enabled = false;
		yield return new WaitForSeconds(0.1f);
		GameObject.Find("Preto").renderer.enabled = true;
		yield return new WaitForSeconds(0.1f);
		GameObject.Find("Preto").renderer.enabled = false;
		yield return new WaitForSeconds(0.1f);
		GameObject.Find("Preto").renderer.enabled = true;
		yield return new WaitForSeconds(0.3f);
		transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(2);
		Application.LoadLevel("IntroLevelFinal2");
	}
}
