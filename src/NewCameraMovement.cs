/*
 * Follows a target transform. FindPlayer runs every 0.25 s and picks the tagged player if it is on
 * layer 9, otherwise falling back to the PlayerSpawn object; Update moves toward that target,
 * clamped by walls found with collisionMask raycasts. The static shake flag launches ShakeFun,
 * which shakes the camera and then eases y back through returnToPos.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NewCameraMovement : MonoBehaviour
{
	public bool moveHorizontal;
	public bool moveVertical;
	[HideInInspector]
	public Transform player;
	[HideInInspector]
	public float playerPosY;
	[HideInInspector]
	public bool returnToPos;
	public AudioClip shakeSound;
	[HideInInspector]
	public float YBeforeShake;
	[System.NonSerialized]
	[HideInInspector]
	public static bool shake;
	[System.NonSerialized]
	public static bool forceShake;

	[HideInInspector]
	public float destinedY;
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
	public Transform spawn;
	[HideInInspector]
	public Transform myTransform;
	[HideInInspector]
	public int i;

	public void Start () {
		shake = false;
		InvokeRepeating("FindPlayer",0,0.25f);
		myTransform = transform;
		spawn = GameObject.Find("PlayerSpawn").transform;
	}

	public void Update () {
		if (returnToPos){
			Vector3 position = transform.position;
			position.y = Mathf.MoveTowards(position.y,YBeforeShake,9*Time.deltaTime);
			transform.position = position;
		}
		if (shake){
			StartCoroutine(ShakeFun());
			shake = false;
		}
		// FindPlayer nulls the player when it is off layer 9, and this turns that case into
		// following the spawn.
		if (player == null) {
			player = spawn;
		}
		if (player != null){
			//Move HorizontalMovement
			if (moveHorizontal){
				deltaX = myTransform.position.x - player.position.x;
				ray = new Ray (myTransform.position, new Vector2 (-deltaX, 0));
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
					// This runs only when no wall lay within 8 units; x then moves at most 9 units
					// per second, independent of the frame rate.
					position.x = Mathf.MoveTowards (position.x, player.position.x, Time.deltaTime*9);
					myTransform.position = position;
				}
			}

			//Move VerticalMovement
			if (moveVertical){
				deltaY = myTransform.position.y - (player.position.y + 2);
				destinedY = player.position.y + 2;
				ray = new Ray (myTransform.position, new Vector2 (0,-deltaY));
				// A hit between 4 and 6.05 units zeroes deltaY, which skips the vertical move for
				// this frame.
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask) && hit.distance <= 6.05f && hit.distance > 4){
					destinedY = hit.point.y + Mathf.Sign (deltaY) * 6;
					deltaY = 0;
				}

				if (deltaY != 0) {
					Vector3 position = myTransform.position;
					// The target destinedY - deltaY equals 2*destinedY - y: y 10, destinedY 6 and
					// dt 0.02 give 10 - 0.04*8 = 9.68.
					position.y = Mathf.Lerp (position.y, destinedY - deltaY, Time.deltaTime*2);
					myTransform.position = position;
				}
			}
		}
	}

	public void FindPlayer () {
		if (GameObject.FindGameObjectWithTag("Player") != null){
			player = GameObject.FindGameObjectWithTag("Player").transform;
			if (player.gameObject.layer != 9){
				player = null;
			}
		} else {
			player = spawn;
		}
	}

	public IEnumerator ShakeFun () {
		// Returns at once if Shake is already enabled, so repeated triggers do not stack.
		if (GetComponent<Shake>().enabled) yield break;
		if (!moveVertical){
			GameObject.Find("Audio1").audio.PlayOneShot(shakeSound);
			YBeforeShake = transform.position.y;
			Debug.Log (YBeforeShake);
			GetComponent<Shake>().enabled = true;
			yield return new WaitForSeconds (0.6f);
			// From here Update eases y back at 9 units/s. Without forceShake this lasts 0.4 s and
			// y is then snapped to YBeforeShake; with forceShake, Shake and returnToPos both stay
			// on.
			returnToPos = true;
			if (!forceShake){
				GetComponent<Shake>().enabled = false;
				yield return new WaitForSeconds (0.4f);
				returnToPos = false;
			}
			Vector3 position = transform.position;
			position.y = YBeforeShake;
			transform.position = position;
		}
	}
}
