/*
 * Marks slot myNumber of the creuzaLetters string with "1" when the player touches it, plays
 * gotLetter through Audio1 and destroys the pickup.
 */
using UnityEngine;

[System.Serializable]
public class CreuzaLetters : MonoBehaviour {
	
	public int myNumber;
	public AudioClip gotLetter;

	public void OnCollisionEnter (Collision hit) {
		if(hit.gameObject.tag == "Player")
		{
			// Remove followed by Insert swaps exactly one character, so the string keeps its
			// length. myNumber must be a valid index.
			CharacterStats.creuzaLetters = CharacterStats.creuzaLetters.Remove(myNumber, 1);
			CharacterStats.creuzaLetters = CharacterStats.creuzaLetters.Insert(myNumber, "1");

			GameObject.Find("Audio1").audio.PlayOneShot(gotLetter);

			Destroy(gameObject);
		}
	}
}
