/*
 * Moves an object toward the player. At enable it aims 10 units to the side where the player is,
 * then every second CheckPlayer retargets it to the player's current position. Update closes in at
 * speed units per second, scaled by PlayerController.myDeltaTime.
 */
using UnityEngine;
using System.Collections;

public class MenteDidi : MonoBehaviour {
	[HideInInspector]
	public Vector3 destiny;
	public int speed;
	[HideInInspector]
	public Transform myTransform;



	// Use this for initialization
	public virtual void OnEnable () {
		myTransform = transform;
		destiny = transform.position - new Vector3 (10, 0, 0);
		if (GameObject.FindWithTag("Player") != null)
			if (GameObject.FindWithTag("Player").transform.position.x > transform.position.x) {
			destiny = transform.position + new Vector3 (10, 0, 0);
		}
		// Started by name so OnDisable can stop it by the same name.
		StartCoroutine("CheckPlayer");
	}

	public virtual void OnDisable () {
		StopCoroutine("CheckPlayer");
	}

	public virtual IEnumerator CheckPlayer () {
		while (true) {
			yield return new WaitForSeconds(1);
			if (GameObject.FindWithTag("Player") != null)
				destiny = GameObject.FindWithTag("Player").transform.position;
		}
	}

	// Update is called once per frame
	public virtual void Update () {
		myTransform.position = Vector3.MoveTowards(myTransform.position, destiny, speed * PlayerController.myDeltaTime);
	}
}
