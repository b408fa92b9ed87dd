/*
 * Checks below the object every 0.15 s. When the ground under it leaves a set distance band, or it
 * touches an invisible wall, it spawns explosao with that copy's EfeitoSonoro switched off and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ExplosaoLados : MonoBehaviour {

	public GameObject explosao;
	[HideInInspector]
	public GameObject explosaoAtual;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public LayerMask collisionMask;

	public IEnumerator Start() {
		while(true) {
			ray = new Ray(transform.position + new Vector3(0, 0.5f, 0), new Vector2 (0, -1));
			Debug.DrawRay (ray.origin, ray.direction);
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask)) {
				Debug.Log(hit.distance);
				// Distance is measured from 0.5 above the object, so the loop keeps waiting while
				// ground lies 0.5 to 1.5 below. Ground 0.3 below gives 0.8 and ends the loop, and
				// a miss keeps it polling.
				if (hit.distance > 2 || hit.distance < 1)
					break;
			}
			yield return new WaitForSeconds(0.15f);
		}
		explosaoAtual = (GameObject)Instantiate(explosao, transform.position, Quaternion.Euler (Vector3.zero));
		explosaoAtual.GetComponent<EfeitoSonoro>().enabled = false;
		Destroy (gameObject);
	}

	public void OnCollisionEnter(Collision parede){
		if (parede.gameObject.tag == "ParedeInvisivel") {
			explosaoAtual = (GameObject)Instantiate (explosao, transform.position, Quaternion.Euler (Vector3.zero));
			explosaoAtual.GetComponent<EfeitoSonoro> ().enabled = false;
			Destroy (gameObject);
		}
	}
}
