/*
 * Plays its animation when the player touches it from above, then ignores collisions for 1.5 s
 * before re-arming.
 */
using UnityEngine;
using System.Collections;

public class EvilBlock : MonoBehaviour 
{
	public bool begin;

	void Start () {
	}

	IEnumerator OnCollisionEnter( Collision hit ){
		if(hit.gameObject.tag == "Player" && !begin)
		if(hit.gameObject.transform.position.y > transform.position.y)
		{
			begin = true;
			animation.Play();
			collider.enabled = false;

			yield return new WaitForSeconds(1.5f);

			collider.enabled = true;
			begin = false;
		}
	}
}
