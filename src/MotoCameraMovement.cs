/*
 * Moves the camera toward destined on x and toward the player's height minus alturaCamera on y,
 * but only while the time scale exceeds 0.1; walls found by collisionMask raycasts clamp it
 * instead. The static shake flag can be set from anywhere; it starts ShakeFun once and is then
 * cleared.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MotoCameraMovement : MonoBehaviour
{
	public bool moveHorizontal;
	public bool moveVertical;
	public Transform destined;
	public AudioClip shakeSound;
	[HideInInspector]
	public float YBeforeShake;
	[System.NonSerialized]
	[HideInInspector]
	public static bool shake;
	[System.NonSerialized]
	public static bool forceShake;
	public float alturaCamera;

	[HideInInspector]
	public Transform player;
	[HideInInspector]
	public float deltaX;
	[HideInInspector]
	public float deltaY;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public LayerMask collisionMask;
	public LayerMask specialMask;
	[HideInInspector]
	public Transform myTransform;

	public void Start () {
		shake = false;
		myTransform = transform;
		player = GameObject.FindWithTag("Player").transform;
	}

	public void Update () {
		if (Time.timeScale > 0.1f){
			if (shake){
				StartCoroutine(ShakeFun());
				shake = false;
			}
			//Move HorizontalMovement
			if (moveHorizontal){
				deltaX = myTransform.position.x - destined.position.x;
				ray = new Ray (myTransform.position, new Vector2 (-deltaX, 0));
				// A wall within 8 units ahead snaps the camera 8 units back from it: camera x 10,
				// target 20 and a wall at 15 give x = 7.
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask) && hit.distance <= 8){
					if (deltaX != 0) {
						Vector3 position = transform.position;
						position.x = hit.point.x + Mathf.Sign (deltaX) * 8;
						transform.position = position;
					}
					deltaX = 0;
				}

				if (deltaX != 0) {
					Vector3 position = myTransform.position;
					// The fixed 2/60 factor is applied per frame, so the approach speed depends on
					// the frame rate.
					position.x = Mathf.Lerp (myTransform.position.x, destined.position.x, 2.0f/60.0f);
					myTransform.position = position;
				}
			}

			//Move VerticalMovement
			if (moveVertical){
				deltaY = myTransform.position.y - (player.position.y - alturaCamera);
				ray = new Ray (myTransform.position, new Vector2 (0,-deltaY));
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask) && hit.distance <= 6.05f && hit.distance > 4){
					Vector3 position = transform.position;
					position.y = hit.point.y + Mathf.Sign (deltaY) * 6;
					transform.position = position;
					deltaY = 0;
				}

				if (deltaY != 0) {
					Vector3 position = myTransform.position;
					// The target minus deltaY equals 2*target - y, so each frame closes 1/15 of
					// the gap: y 10 and target 4 give 9.6.
					position.y = Mathf.Lerp (myTransform.position.y, (player.position.y - alturaCamera) - deltaY, 2.0f/60.0f);
					myTransform.position = position;
				}
			}
		}
	}

	public IEnumerator ShakeFun () {
		// ShakeFun does nothing when moveVertical is set.
		if (!moveVertical){
			GameObject.Find("Audio1").audio.PlayOneShot(shakeSound);
			YBeforeShake = transform.position.y;
			GetComponent<Shake>().enabled = true;
			yield return new WaitForSeconds (0.2f);
			// Without forceShake, the Shake component is switched off after 0.2 s and y is
			// restored.
			if (!forceShake){
				GetComponent<Shake>().enabled = false;
				Vector3 position = transform.position;
				position.y = YBeforeShake;
				transform.position = position;
			}
		}
	}
}
