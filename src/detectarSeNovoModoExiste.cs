/*
 * Loads the saved liberouModoExtra flag into CharacterStats, then either removes this object's
 * first child or relabels the umHomem text in red.
 */
using UnityEngine;

[System.Serializable]
public class detectarSeNovoModoExiste : MonoBehaviour {
	
	public string textoOpcao;
	
	public 	void Start () {
		
		// A missing key reads as 0, so the child is destroyed until the flag has been saved.
		CharacterStats.liberouModoExtra = PlayerPrefs.GetFloat("liberouModoExtra");
		
		if(CharacterStats.liberouModoExtra==0)
			Destroy(transform.GetChild(0).gameObject);
		else{
			((TextMesh)GameObject.Find("umHomem").GetComponent(typeof(TextMesh))).text = textoOpcao;
			((TextMesh)GameObject.Find("umHomem").GetComponent(typeof(TextMesh))).color = Color.red;
		}
		
		
	}

}
