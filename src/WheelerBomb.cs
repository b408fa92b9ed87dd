/*
 * Spawned by Wheeler. On its first contact it either vanishes at an invisible wall or leaves an
 * effect object, and then destroys itself.
 */
using UnityEngine;using System.Collections; [System.Serializable]
public class WheelerBomb : MonoBehaviour {

	public GameObject bala;
	public GameObject explosion;

	IEnumerator Start () {
		// Contacts at the spawn point during the first 0.15 s are not reported.
		collider.enabled = false;
		yield return new WaitForSeconds(0.15f);
		collider.enabled = true;
	}

	void OnCollisionEnter(Collision hit) {

		if(hit.gameObject.tag == "ParedeInvisivel")
			Destroy (gameObject);
		else {

			// Layer 8 hits spawn the explosion, and any other hit spawns bala.
			if(hit.gameObject.layer == 8)
				Instantiate (explosion, transform.position, Quaternion.Euler(Vector3.zero));
			else
				Instantiate (bala, transform.position, Quaternion.Euler(Vector3.zero));

			collider.enabled = false;
			Destroy (gameObject);	
		
		}
	}

}
