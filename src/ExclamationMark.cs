/*
 * Pops a mark 2 units above the player, rising at 5 units per second for 0.2 s, dropping back 0.2
 * s, holding 1 s, then destroying itself; without a player it is destroyed at once.
 */
using UnityEngine;
using System.Collections;

public class ExclamationMark : MonoBehaviour {
	[HideInInspector]
	public GameObject player;
	[HideInInspector]
	public float deltaY;

	IEnumerator Start () {

		deltaY = 5;

		if(GameObject.FindWithTag("Player")!=null)
		{
			player = GameObject.FindWithTag("Player");
			transform.position = player.transform.position + new Vector3(0,2,0);
			transform.parent = player.transform;
			audio.Play();
			yield return new WaitForSeconds(0.2f);
			deltaY = -deltaY;
			yield return new WaitForSeconds(0.2f);
			deltaY = 0;
			yield return new WaitForSeconds(1);
		}
		
		Destroy(gameObject);

	}

	void Update () {
		Vector3 position = transform.position;
		// Since the mark is parented to the player, this offset adds to following them.
		position.y += deltaY * Time.deltaTime;
		transform.position = position;
	}
}
