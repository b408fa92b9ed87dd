/*
 * Removes itself if CharacterStats.tiro is already 1; on Player contact it plays its sound, sets
 * tiro to 1, drops its first child and collider, and is destroyed five seconds later.
 */
using UnityEngine;
using System.Collections;

public class Bolo : MonoBehaviour
{
	public void Start ()
	{
		if (CharacterStats.tiro == 1)
			Destroy (gameObject);
	}
	public IEnumerator OnCollisionEnter (Collision hit)
	{
		if (hit.gameObject.tag == "Player") {
			audio.Play ();
			CharacterStats.tiro = 1;
			Destroy (transform.GetChild (0).gameObject);
			collider.enabled = false;
			yield return new WaitForSeconds (5);
			Destroy (gameObject);
		}
	}
}
