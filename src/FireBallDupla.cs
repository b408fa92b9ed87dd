/*
 * Moves the object vertically at deltaY. After time seconds it reverses direction and lines up
 * with the player's x if a player exists. It then releases its two children as separate
 * ThunderBall projectiles, placed 1 unit to each side.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FireBallDupla : MonoBehaviour {
	public float deltaY;
	public float time;
	
	public IEnumerator Start (){
		yield return new WaitForSeconds(time);
		deltaY = -deltaY;
		if(GameObject.FindWithTag("Player") != null)
			transform.position = new Vector3(GameObject.FindWithTag("Player").transform.position.x, transform.position.y, transform.position.z);
		transform.GetChild(0).transform.position = new Vector3(transform.GetChild(0).transform.position.x + 1, transform.GetChild(0).transform.position.y, transform.GetChild(0).transform.position.z);
		transform.GetChild(1).transform.position = new Vector3(transform.GetChild(1).transform.position.x - 1, transform.GetChild(1).transform.position.y, transform.GetChild(1).transform.position.z);
		transform.GetChild (0).GetComponent<ThunderBall> ().enabled = true;	
		transform.GetChild (1).GetComponent<ThunderBall> ().enabled = true;	
		// Detaching child 0 moves the remaining child to index 0, so repeating the same call
		// releases the second child.
		transform.GetChild (0).transform.parent	= null;
		transform.GetChild (0).transform.parent	= null;	
	}
	
	// Update is called once per frame
	public void Update () {
		transform.position = new Vector3 (transform.position.x, transform.position.y + deltaY*Time.deltaTime, transform.position.z);
	}
}
