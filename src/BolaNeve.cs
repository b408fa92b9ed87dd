/*
 * Drives a rolling object with simple gravity or, when spawn is set, instantiates bolaNeve at this
 * position every tempo seconds forever. Each instance turns toward the player in Start.
 * Non-spawning ones fall at 20 units per second squared, land by raycast, roll only while deltaY
 * is exactly zero, reverse off walls and spin with their roll.
 */
using UnityEngine;
using System.Collections;

public class BolaNeve : MonoBehaviour
{
	[HideInInspector]
	public float deltaX;
	[HideInInspector]
	public float deltaY;
	public bool spawn;
	public float tempo;
	public GameObject bolaNeve;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public LayerMask collisionMask;

	public IEnumerator Start ()
	{
		LookPlayer ();
		if (spawn == true) {
			while (true) {
				yield return new WaitForSeconds (tempo);
				Instantiate (bolaNeve, transform.position, Quaternion.Euler (Vector3.zero));
			}
		}
	}
	public void Update ()
	{
		if (spawn == false) {
			deltaY += -20f * Time.deltaTime;
			ray = new Ray (transform.position + (Vector3)new Vector2 (-deltaX, 0), new Vector2 (0, -1));
			// The probe reaches 1.1 plus this frame's fall, so a fast fall still snaps onto the
			// ground at hit.y + 1 instead of passing through it.
			if (Physics.Raycast (ray, out hit, 1.1f + Mathf.Abs(deltaY * Time.deltaTime), collisionMask)) {
				Vector3 grounded = transform.position;
				grounded.y = hit.point.y + 1;
				transform.position = grounded;
				deltaY = 0;
			}
			ray = new Ray (transform.position + (Vector3)new Vector2 (deltaX, 0), new Vector2 (deltaX, 0));
			// The probe length equals this frame's roll step, so a wall is caught just before the
			// object would enter it.
			if (Physics.Raycast (ray, out hit, Mathf.Abs (deltaX * 3 * Time.deltaTime), collisionMask)) {
				deltaX = -deltaX;
			}
			if (deltaY == 0) {
				Vector3 rolled = transform.position;
				rolled.x += deltaX * 3 * Time.deltaTime;
				transform.position = rolled;
			}
			Vector3 position = transform.position;
			position.y += deltaY * Time.deltaTime;
			transform.position = position;
			Vector3 angles = transform.eulerAngles;
			angles.z += -deltaX * 200 * Time.deltaTime;
			transform.eulerAngles = angles;
		}
	}
	public void LookPlayer ()
	{
		// Stays at -1 when no Player exists or the player is not to the right.
		deltaX = -1;
		if (GameObject.FindWithTag ("Player") != null)
			if (GameObject.FindWithTag ("Player").transform.position.x > transform.position.x)
				deltaX = 1;
	}
}
