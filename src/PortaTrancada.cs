/*
 * Opens a locked door when the player touches it after CharacterStats.encontrouChave is 1. Each
 * entry in portas is destroyed 0.3 s apart with a sound, and then the door itself is destroyed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PortaTrancada : MonoBehaviour
{

	[HideInInspector]
	public int
		i,
		i2;
	public Material flashMaterial, spriteMaterial;
	public GameObject[] portas;
	
	public virtual void Start ()
	{
		// With no key, the collider is off, so OnCollisionEnter never fires.
		if (CharacterStats.encontrouChave == 0) {
			collider.enabled = false;
		}
	}
	public virtual IEnumerator OnCollisionEnter (Collision hit)
	{
		if (hit.gameObject.tag == "Player" && CharacterStats.encontrouChave == 1) {
			// Disabling the collider first keeps new contacts from restarting the sequence.
			collider.enabled = false;
			i2 = 0;
			while (i2 < portas.Length) {
				Destroy (portas [i2]);
				i2++;
				audio.Play ();
				yield return new WaitForSeconds (0.3f);
			}
			yield return new WaitForSeconds (0.3f);
			Destroy (gameObject);
		}
	}
}
