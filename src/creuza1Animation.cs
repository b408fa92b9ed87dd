/*
 * Stops the HUD object's audio, hides the object named Sprite, then loads the SaveGame scene three
 * seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class creuza1Animation : MonoBehaviour {

	public 	IEnumerator Start () {
	

		
		GameObject.Find("HUD").audio.Stop();
		GameObject.Find("Sprite").SetActive(false);
		yield return new WaitForSeconds(3);
		Application.LoadLevel("SaveGame");

	}

}
