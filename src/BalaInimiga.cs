/*
 * An enemy bullet that turns into smoke after tempo seconds, or sooner on collision. It ignores
 * layer 21 and vanishes without smoke on ParedeInvisivel.
 */
using UnityEngine;
using System.Collections;

public class BalaInimiga : MonoBehaviour {

	public GameObject flash;
	public GameObject smokeAtual, smokeFX;
	public float tempo;

	IEnumerator Start() {
		yield return new WaitForSeconds(tempo);
		smokeAtual = (GameObject)(Instantiate(smokeFX, transform.position, transform.rotation));
		Destroy(gameObject);		
	}

	void OnCollisionEnter(Collision hit) {
		if (hit.gameObject.layer == 21) {
			return; 
		}

		if (hit.gameObject.tag !=  "ParedeInvisivel") {
			if (renderer != null){
				Destroy(flash);
				renderer.enabled = false;
			}
			smokeAtual = (GameObject)(Instantiate(smokeFX, transform.position, transform.rotation));
			if (collider != null) 
				collider.enabled = false;
			// Hidden and without a collider, it lingers 0.1 s before removal.
			Destroy(gameObject, 0.1f);
		} else {
			Destroy(gameObject);
		}
	}

	void OnBecameInvisible() {
		DestroyObject(gameObject, 0.1f);
	}
	
	void ChangeColor () {
		
	}
}
