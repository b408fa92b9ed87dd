/*
 * Replaces this object's TextMesh text with texto when CharacterStats.umHomem equals 1.
 */
using UnityEngine;

[System.Serializable]
public class detectarDificuldadeRecorde : MonoBehaviour {

	public string texto;
	public  void Start () {
	
		if(CharacterStats.umHomem==1)
	     ((TextMesh)GetComponent(typeof(TextMesh))).text = texto;

		
	}

}
