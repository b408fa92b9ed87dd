using UnityEngine;
using System.Collections;

[System.Serializable]
public class Portal : MonoBehaviour
{

	public GameObject outroPortal, portalFX;
	public AudioClip portalSom;
	[HideInInspector]
	public float diferencaY;
	
	public virtual IEnumerator OnCollisionEnter (Collision hit)
	{
		// Exit angle between 5 and 100 degrees counts as an upward exit; layer 14 gets the effect
		// half a unit lower for it.
		if (hit.gameObject.layer == 14 && !(outroPortal.transform.eulerAngles.z <= 5) && !(outroPortal.transform.eulerAngles.z >= 100)) {
				Instantiate (portalFX, hit.gameObject.transform.position + (Vector3)new Vector2 (0, - 0.5f), Quaternion.Euler (Vector3.zero));
		} else {
				Instantiate (portalFX, hit.gameObject.transform.position, Quaternion.Euler (Vector3.zero));
		}
		if (hit.gameObject.layer == 8)if (!(outroPortal.transform.eulerAngles.z <= 10))
						Destroy (hit.gameObject);
		// The vertical offset from this portal is kept for layers 8 and 17, which come out at the
		// same relative height.
		diferencaY = transform.position.y - hit.gameObject.transform.position.y;
		hit.gameObject.transform.position = outroPortal.transform.position;
		int z, a;
		Vector3 p;
		z = 0;
		a = z;
		p = hit.gameObject.transform.position;
		// z is forced to 0 so the object stays on the gameplay plane.
		p.z = a;
		hit.gameObject.transform.position = p;
		if (hit.gameObject.layer == 8 || hit.gameObject.layer == 17) {
			float y, a_0;
			Vector3 p_1;
			y = hit.gameObject.transform.position.y - diferencaY;
			p_1 = hit.gameObject.transform.position;
			a_0 = y;
			p_1.y = a_0;
			hit.gameObject.transform.position = p_1;
		}
		if (hit.gameObject.tag == "Player") {
			audio.Stop ();
			audio.PlayOneShot (portalSom);
			PlayerController.proibirPuloDuplo = false;
			PlayerController.charge = 0;
		}
		if (!(outroPortal.transform.eulerAngles.z >= 10))if (hit.gameObject.tag == "Player")
						((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY = 0;
		// Exit angle between 180 and 300: the player is nudged down and the other portal is off
		// for 0.3 s so it does not send them straight back.
		if (!(outroPortal.transform.eulerAngles.z <= 180))if (!(outroPortal.transform.eulerAngles.z >= 300)) {
				if (hit.gameObject.tag == "Player") {
					float cam, a_1;
					Vector3 p_3;
				
					cam = hit.gameObject.transform.position.y - 0.5f;
					p_3 = hit.gameObject.transform.position;
					a_1 = cam;
					p_3.y = a_1;
					hit.gameObject.transform.position = p_3;
					outroPortal.collider.enabled = false;
					yield return new WaitForSeconds (0.3f);
					outroPortal.collider.enabled = true;
					yield break;
				}
		}
		// Upward exit for layer 14: it is lifted half a unit and thrown up with deltaY 14.
		if (hit.gameObject.layer == 14)if (!(outroPortal.transform.eulerAngles.z <= 5))if (!(outroPortal.transform.eulerAngles.z >= 100)) {
						((PowerUp)hit.gameObject.GetComponent (typeof(PowerUp))).deltaY = 14;
						float cqy, a_2;
						Vector3 cqz;
			
						cqy = hit.gameObject.transform.position.y + 0.5f;
						cqz = hit.gameObject.transform.position;
						a_2 = cqy;
						cqz.y = a_2;
						hit.gameObject.transform.position = cqz;
						((PowerUp)hit.gameObject.GetComponent (typeof(PowerUp))).drop = true;
						Instantiate (portalFX, hit.gameObject.transform.position + (Vector3)new Vector2 (0, - 1), Quaternion.Euler (Vector3.zero));
				}
		// Upward exit for the player: lifted 1.5 units, downward speed flipped to upward, then
		// kept between 10 and 34; e.g. -40 becomes 34, -5 becomes 10.
		if (!(outroPortal.transform.eulerAngles.z <= 5))if (!(outroPortal.transform.eulerAngles.z >= 100))if (hit.gameObject.tag == "Player") {
						float crf, a_3;
						Vector3 crg;
						crf = hit.gameObject.transform.position.y + 1.5f;
						crg = hit.gameObject.transform.position;
						a_3 = crf;
						crg.y = a_3;
						hit.gameObject.transform.position = crg;
						PlayerController.especialJump = true;
						if (!(((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY >= 0))
								((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY = ((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY * -1;
						if (!(((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY <= 34))
								((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY = 34;
						if (!(((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY >= 10))
								((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY = 10;
						Instantiate (portalFX, hit.gameObject.transform.position + (Vector3)new Vector2 (0, - 1.25f), Quaternion.Euler (Vector3.zero));
						yield break;
				}
		// Exit effect for any case not already ended by a yield break or handled by the layer 14
		// upward branch.
		if (hit.gameObject.layer != 14 || outroPortal.transform.eulerAngles.z <= 5 || !(outroPortal.transform.eulerAngles.z < 100))
						Instantiate (portalFX, hit.gameObject.transform.position, Quaternion.Euler (Vector3.zero));
	}
}
