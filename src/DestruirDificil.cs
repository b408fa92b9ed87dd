/*
 * Destroys itself at Start unless destruirNormal matches whether CharacterStats.umHomem equals 1.
 */
using UnityEngine;

[System.Serializable]
public class DestruirDificil : MonoBehaviour {
	
	public bool destruirNormal;
		
	public void Start () {
		if(destruirNormal && CharacterStats.umHomem != 1)
		{
			Destroy(gameObject);
		}
		if(!destruirNormal && CharacterStats.umHomem == 1)
		{
			Destroy(gameObject);
		}
	}
}
