/*
 * Launches a projectile toward where the player stands at spawn and destroys it after 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class EletricBall : MonoBehaviour {

	public float speed;
	[HideInInspector]
	public Vector3 target;

	[HideInInspector]
	public int i;
	[HideInInspector]
	public GameObject explosaoAtual;
	public GameObject explosao;

	IEnumerator Start () {
		if(GameObject.FindWithTag("Player")==null)
		Destroy(this.gameObject);

		CheckPlayer();
		yield return new WaitForSeconds(3);
		Destroy(this.gameObject);
	}

	void Update () {
		// target is the fixed vector from the player to the ball, so position minus target keeps
		// pointing the same way, giving a straight flight at speed units per second.
		transform.position = Vector3.MoveTowards(transform.position,transform.position-target,speed*Time.deltaTime);
	}


	public void CheckPlayer(){
		if(GameObject.FindWithTag("Player")!=null)
		{
			target = transform.position - GameObject.FindWithTag("Player").transform.position;
			target.z = 0;
		}
	}

}
