/*
 * Runs a bomb platform that a player or layer-8 object sets off on contact. A blinking countdown
 * ends in Explodir, which spawns an explosion and destroys the parent object. With fundo set, a
 * player triggers the explosion at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlataformaBomba : MonoBehaviour
{

	public bool fundo;
	public GameObject luz, fundoObject, bombaExplosao;
	public int tempo;
	[HideInInspector]
	public int i;
	
	public virtual void OnTriggerEnter (Collider hit)
	{
		if (hit.gameObject.tag == "Player" || hit.gameObject.layer == 8) {
			if (fundo && hit.gameObject.tag == "Player") {
				Explodir ();
			} else {
				Destroy (fundoObject);
				// Disabling the trigger stops later contacts from starting more countdowns.
				collider.enabled = false;
				StartCoroutine_Auto (CountDown ());
			}
		}
	}
	public virtual IEnumerator CountDown ()
	{
		i = 0;
		// There are tempo slow blinks of 0.8 s, then five fast blinks of 0.3 s: tempo 3 gives 2.4
		// + 1.5 = 3.9 s.
		while (i < tempo) {
			luz.renderer.enabled = true;
			yield return new WaitForSeconds (0.2f);
			luz.renderer.enabled = false;
			yield return new WaitForSeconds (0.6f);
			i++;
		}
		i = 0;
		while (i < 5) {
			luz.renderer.enabled = true;
			yield return new WaitForSeconds (0.15f);
			luz.renderer.enabled = false;
			yield return new WaitForSeconds (0.15f);
			i++;
		}
		Explodir ();
	}
	public virtual void Explodir ()
	{
		Instantiate (bombaExplosao, transform.position, Quaternion.Euler (Vector3.zero));
		Destroy (transform.parent.gameObject);
	}
}
