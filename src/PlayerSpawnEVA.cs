/*
 * Keeps this object on a respawn spot. After 3 s it moves onto the ground below the player. From
 * then on, CheckPos moves it every 0.3 s onto the ground below the static checkPoint. Each
 * placement stores the ground object in CharacterBegin.destinedObject. "Below" follows the sign of
 * PlayerController.gravidade.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerSpawnEVA : MonoBehaviour
{

	public Transform player;
	public Ray ray;
	public RaycastHit hit;
	public LayerMask collisionMask, specialMask;
	public float gravidade;
	public Transform cameraTrans;
	public int i;
	public float posisaoAnterior;
	public static GameObject checkPoint;
	
	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds (3);
		cameraTrans = GameObject.Find ("CameraOrto").transform;
		if (GameObject.FindGameObjectWithTag ("Player") != null)
			player = GameObject.FindGameObjectWithTag ("Player").transform;
		gravidade = Mathf.Sign (PlayerController.gravidade);
		if (player != null) {
			transform.position = player.transform.position;
			ray = new Ray (player.position, (Vector3)new Vector2 (0, - gravidade));
			// Ground tagged LavaEspinhos, Hole, NaoRespawn or Moving is rejected, and the spot
			// stays at the player's position.
			if (Physics.Raycast (ray, out hit, float.PositiveInfinity, collisionMask) && hit.transform.gameObject.tag != "LavaEspinhos" && hit.transform.gameObject.tag != "Hole" && hit.transform.gameObject.tag != "NaoRespawn" && hit.transform.gameObject.tag != "Moving") {
				// The spot sits half a unit off the surface against gravity: with gravidade 1, a
				// hit at y=2 gives y=2.5.
				transform.position = hit.point + ((Vector3)new Vector2 (0, gravidade * 0.5f));
				CharacterBegin.destinedObject = hit.transform.gameObject;
			}
		}
		while (true) {
			CheckPos ();
			yield return new WaitForSeconds (0.3f);
		}
	}
	public virtual void CheckPos ()
	{
		gravidade = Mathf.Sign (PlayerController.gravidade);
		if (GameObject.FindGameObjectWithTag ("Player") != null)
			player = GameObject.FindGameObjectWithTag ("Player").transform;
		else
			return;
		
		// checkPoint is not assigned in this class. While it is null, the spot does not move.
		if (checkPoint != null) {
			ray = new Ray (checkPoint.transform.position, (Vector3)new Vector2 (0, - gravidade));
			// Unlike Start, this accepts LavaEspinhos and NaoRespawn ground and filters only Hole
			// and Moving.
			if (Physics.Raycast (ray, out hit, float.PositiveInfinity, collisionMask) && hit.transform.gameObject.tag != "Hole" && hit.transform.gameObject.tag != "Moving") {
				// No update is made while the player object is on layer 0.
				if (player.gameObject.layer == 0)
					return;
				transform.position = hit.point + ((Vector3)new Vector2 (0, gravidade * 0.5f));
				Vector3 position = transform.position;
				// X snaps to the ground object's centre rather than to the hit point.
				position.x = hit.transform.gameObject.transform.position.x;
				transform.position = position;
				CharacterBegin.destinedObject = hit.transform.gameObject;
			}
		}
	}
}
