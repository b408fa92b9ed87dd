/*
 * Moves toward the player's last sampled position, which FindPlayer resamples every 0.5 s, and
 * switches to a slower, sinking motion once the object has more children than it had at Start.
 */
using UnityEngine;

[System.Serializable]
public class MovingSpikey : MonoBehaviour
{
	public Vector3 player;
	public Transform myTransform;
	public bool withPlayer;
	public Ray ray;
	public RaycastHit hit;
	public LayerMask specialMask;
	public bool stop;
	public float deltaX;
	public float deltaY;
	public Vector3 finalMovement;
	public float originalChild;

	public void Start () {
		originalChild = transform.GetChildCount();
		if (GameObject.FindWithTag("Player") != null) player = GameObject.FindWithTag("Player").transform.position;
		myTransform = transform;
		InvokeRepeating ("FindPlayer", 0.5f,0.5f);
	}

	public void Update () {
		withPlayer = false;
		if (transform.GetChildCount() > originalChild){
			withPlayer = true;
		}
		ray = new Ray (transform.position, new Vector2 (deltaX,0));
		// Each axis moves only if a specialMask collider lies more than 1 unit ahead in that
		// direction, and it moves at a quarter of finalMovement: 1.25 units/s sideways and 0.75
		// units/s vertically.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, specialMask) && hit.distance > 1){
			Vector3 position = myTransform.position;
			position.x += finalMovement.x * 0.25f * Time.deltaTime;
			myTransform.position = position;
		}

		ray = new Ray (transform.position, new Vector2 (0,deltaY));
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, specialMask)  && hit.distance > 1){
			Vector3 position = myTransform.position;
			position.y += finalMovement.y * 0.25f * Time.deltaTime;
			myTransform.position = position;
		}
	}

	public void FindPlayer () {
		// With no Player object, the previous direction is kept.
		if (GameObject.FindWithTag("Player") == null) return;
		stop = false;
		player = GameObject.FindWithTag("Player").transform.position;
		if (player.x > myTransform.position.x) {
			deltaX = 5;
		} else {
			deltaX = -5;
		}
		if (player.y > myTransform.position.y) {
			deltaY = 3;
		} else {
			deltaY = -3;
		}
		if (withPlayer) {
			if (player.x > myTransform.position.x) {
				deltaX = 4;
			} else {
				deltaX = -4;
			}
			// With withPlayer set, the 0.25 scale gives 1 unit/s sideways and 0.125 units/s
			// downward.
			deltaY = -0.5f;
		}
		finalMovement = new Vector3 (deltaX, deltaY, 0);
	}
}
