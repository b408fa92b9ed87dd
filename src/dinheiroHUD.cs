/*
 * Every 0.3 seconds, shows CharacterStats.dinheiro after a dollar sign, zero-padded to seven
 * digits and capped at $9999999, and mirrors the text onto sombra.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dinheiroHUD : MonoBehaviour {

	[HideInInspector]public int numeroZeros;
	
	public GameObject sombra;



	public IEnumerator Start () {

		while(true){
			
			yield return new WaitForSeconds(.3f);
		// For example, 4200 has four digits, giving three zeros: $0004200.
		numeroZeros = 7 - CharacterStats.dinheiro.ToString().Length;
		((TextMesh)GetComponent(typeof(TextMesh))).text = "$"+new string('0', Mathf.Max(numeroZeros, 0))+CharacterStats.dinheiro.ToString();
		if(CharacterStats.dinheiro>9999999)
			((TextMesh)GetComponent(typeof(TextMesh))).text = "$9999999";
		((TextMesh)sombra.GetComponent(typeof(TextMesh))).text = ((TextMesh)GetComponent(typeof(TextMesh))).text;
		}}

}
