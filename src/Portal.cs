/*
 * Moves anything that collides with it to outroPortal. How the arrival is adjusted depends on
 * outroPortal's z rotation. Angles strictly between 5 and 100 launch the player or a layer-14
 * PowerUp. Angles strictly between 180 and 300 lower the player and briefly disable the exit's
 * collider. Layer 8 and 17 objects keep their vertical offset from the portal. Player arrivals
 * play a sound and reset PlayerController jump state.
 */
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
		// For a layer-14 object bound for a 5–100 degree exit, the entry effect spawns half a unit
		// lower.
		if (hit.gameObject.layer == 14 && !(outroPortal.transform.eulerAngles.z <= 5) && !(outroPortal.transform.eulerAngles.z >= 100)) {
				Instantiate (portalFX, hit.gameObject.transform.position + (Vector3)new Vector2 (0, - 0.5f), Quaternion.Euler (Vector3.zero));
		} else {
				Instantiate (portalFX, hit.gameObject.transform.position, Quaternion.Euler (Vector3.zero));
		}
		// Layer-8 objects are destroyed when the exit angle is above 10, but the rest of the
		// method still runs on them.
		if (hit.gameObject.layer == 8)if (!(outroPortal.transform.eulerAngles.z <= 10))
						Destroy (hit.gameObject);
		// The offset is measured before the move: entering 0.4 below this portal puts a layer-8 or
		// 17 object 0.4 below outroPortal.
		diferencaY = transform.position.y - hit.gameObject.transform.position.y;
		hit.gameObject.transform.position = outroPortal.transform.position;
		Vector3 position = hit.gameObject.transform.position;
		// Z is reset to 0 whatever depth outroPortal has.
		position.z = 0;
		hit.gameObject.transform.position = position;
		if (hit.gameObject.layer == 8 || hit.gameObject.layer == 17) {
			position = hit.gameObject.transform.position;
			position.y -= diferencaY;
			hit.gameObject.transform.position = position;
		}
		if (hit.gameObject.tag == "Player") {
			audio.Stop ();
			audio.PlayOneShot (portalSom);
			PlayerController.proibirPuloDuplo = false;
			PlayerController.charge = 0;
		}
		// At exit angles under 10, the player's vertical speed is cleared.
		if (!(outroPortal.transform.eulerAngles.z >= 10))if (hit.gameObject.tag == "Player")
						((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY = 0;
		// The exit collider is off for 0.3 s so the player, arriving inside it, doesn't set it off
		// again at once.
		if (!(outroPortal.transform.eulerAngles.z <= 180))if (!(outroPortal.transform.eulerAngles.z >= 300)) {
				if (hit.gameObject.tag == "Player") {
					position = hit.gameObject.transform.position;
					position.y -= 0.5f;
					hit.gameObject.transform.position = position;
					outroPortal.collider.enabled = false;
					yield return new WaitForSeconds (0.3f);
					outroPortal.collider.enabled = true;
					yield break;
				}
		}
		// This requires a PowerUp component on layer-14 objects and gives them an upward deltaY of
		// 14.
		if (hit.gameObject.layer == 14)if (!(outroPortal.transform.eulerAngles.z <= 5))if (!(outroPortal.transform.eulerAngles.z >= 100)) {
						((PowerUp)hit.gameObject.GetComponent (typeof(PowerUp))).deltaY = 14;
						position = hit.gameObject.transform.position;
						position.y += 0.5f;
						hit.gameObject.transform.position = position;
						((PowerUp)hit.gameObject.GetComponent (typeof(PowerUp))).drop = true;
						Instantiate (portalFX, hit.gameObject.transform.position + (Vector3)new Vector2 (0, - 1), Quaternion.Euler (Vector3.zero));
				}
		if (!(outroPortal.transform.eulerAngles.z <= 5))if (!(outroPortal.transform.eulerAngles.z >= 100))if (hit.gameObject.tag == "Player") {
						position = hit.gameObject.transform.position;
						position.y += 1.5f;
						hit.gameObject.transform.position = position;
						PlayerController.especialJump = true;
						// The player's deltaY is made positive, then clamped to 10–34: -40 becomes
						// 34, and -3 becomes 10.
						if (!(((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY >= 0))
								((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY = ((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY * -1;
						if (!(((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY <= 34))
								((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY = 34;
						if (!(((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY >= 10))
								((PlayerController)hit.gameObject.GetComponent (typeof(PlayerController))).deltaY = 10;
						Instantiate (portalFX, hit.gameObject.transform.position + (Vector3)new Vector2 (0, - 1.25f), Quaternion.Euler (Vector3.zero));
						yield break;
				}
		// Layer-14 objects at 5–100 degrees already got their exit effect above, so this spawns it
		// for every other case that reaches here.
		if (hit.gameObject.layer != 14 || outroPortal.transform.eulerAngles.z <= 5 || !(outroPortal.transform.eulerAngles.z < 100))
						Instantiate (portalFX, hit.gameObject.transform.position, Quaternion.Euler (Vector3.zero));
	}
}
