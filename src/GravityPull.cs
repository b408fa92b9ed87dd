/*
 * Reverses the player's gravity when they touch this object. While it is visible, the BoxCollider
 * centre is moved every 0.5 seconds to the side away from the player. On contact the centre is
 * mirrored, and Pull sets PlayerController.gravidade from the parent's y scale. If the gravity
 * changed, Pull plays a sound, zeroes vertical speed, detaches the player's parent, flips the
 * player vertically and clears the moving-platform flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GravityPull : MonoBehaviour {

	[HideInInspector]
	public GameObject player;
	[HideInInspector]
	public PlayerController playercont;
	[HideInInspector]
	public float previousGravity;
	
	public void OnBecameVisible() {
		if (GameObject.FindWithTag("Player") != null) {
			player = GameObject.FindWithTag("Player");
			// The centre is left alone when the player is within 1 unit horizontally.
			if (Mathf.Abs(player.transform.position.x - transform.position.x) < 1)
				return;
			BoxCollider box = GetComponent<BoxCollider>();
			Vector3 center = box.center;
			if (player.transform.position.x > transform.position.x) {
				center.x = -Mathf.Abs(box.center.x);
			} else {
				center.x = Mathf.Abs(box.center.x);
			}
			box.center = center;
		}
		// Starting the coroutine by name lets OnBecameInvisible stop it.
		StartCoroutine("CheckPlayer");
	}
	
	public void OnBecameInvisible() {
		StopCoroutine("CheckPlayer");
	}
	
	public IEnumerator CheckPlayer () {
		while (true) {
			yield return new WaitForSeconds(0.5f);
			if (GameObject.FindWithTag("Player") != null) {
				player = GameObject.FindWithTag("Player");
				if (Mathf.Abs(player.transform.position.x - transform.position.x) < 1) {
					// Polling ends here and does not start again until the object next becomes
					// visible.
					yield break;
				}
				BoxCollider box = GetComponent<BoxCollider>();
				Vector3 center = box.center;
				if (player.transform.position.x > transform.position.x) {
					center.x = -Mathf.Abs(box.center.x);
				} else {
					center.x = Mathf.Abs(box.center.x);
				}
				box.center = center;
			}
		}
	}
	
	public void OnCollisionEnter (Collision hit) {
		if (hit.gameObject.tag == "Player") {
			player = hit.gameObject;
			if (player.name == "CharacterBegin(Clone)")
				return;
			BoxCollider box = GetComponent<BoxCollider>();
			Vector3 center = box.center;
			center.x = box.center.x * -1;
			box.center = center;
			Pull();
		}
	}
	
	public void Pull () {
		player = GameObject.FindWithTag("Player");
		if (player != null) {
			playercont = player.GetComponent<PlayerController>();
			previousGravity = PlayerController.gravidade;
			// The magnitude is kept and the sign is the opposite of the parent's y scale,
			// multiplied by its size. For example, -20 with a scale of 1 stays -20, so nothing
			// else happens, while a scale of -1 gives 20.
			PlayerController.gravidade = Mathf.Abs(PlayerController.gravidade) * -transform.parent.localScale.y;
			Debug.Log(new Vector2(previousGravity, PlayerController.gravidade));
			if (PlayerController.gravidade != previousGravity) {
				audio.Play();
				playercont.deltaY = 0;
				// This detaches the player's parent from its own parent, not the player itself.
				player.transform.parent.transform.parent = null;
				Vector3 scale = playercont.transform.localScale;
				scale.y = -playercont.transform.localScale.y;
				playercont.transform.localScale = scale;
				PlayerController.inMovingPlatform = false;
			}
		}
	}
}
