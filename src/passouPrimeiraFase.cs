/*
 * Sets the static CharacterStats.passouPrimeiraFase flag when this object starts.
 */
using UnityEngine;

[System.Serializable]
public class passouPrimeiraFase : MonoBehaviour {

	public void Start (){
		CharacterStats.passouPrimeiraFase = true;
	}

}
