/*
 * Acts as either a spawner or a spawned ball, set by caller. A ball shifts its x randomly within
 * extra/2 either way, rises at 12 and then 6 units per second, spawns death and destroys itself.
 * Once any ball code finishes, the spawner waits 1 to 4 whole seconds, then spawns junkBall every
 * 1.6 to 2.6 seconds forever.
 */
using System.Collections;
using UnityEngine;

public class JunkBall : MonoBehaviour {
	public bool caller;
	public float extra;
	public GameObject junkBall;
	public GameObject death;
	[HideInInspector] public float movement;
	// Use this for initialization
	IEnumerator  Start () {
		if(caller == false) {
			transform.position = new Vector3(transform.position.x + (-extra/2 + Random.Range(0,extra)),transform.position.y,transform.position.z);
			movement = 12;
			yield return new WaitForSeconds(0.4f + Random.value/3);
			movement /= 2;
			yield return new WaitForSeconds(Random.value/3);
			Instantiate (death, transform.position, Quaternion.Euler(Vector3.zero));	
			Destroy (this.gameObject);
		}
		yield return new WaitForSeconds((1+Random.Range(0,4)));
		while (true) {
			yield return new WaitForSeconds(Random.value + 1.6f);
			Instantiate (junkBall, transform.position, Quaternion.Euler(Vector3.zero));
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(caller == false) transform.position = new Vector3(transform.position.x,transform.position.y + movement*Time.deltaTime,transform.position.z);
	}
}
