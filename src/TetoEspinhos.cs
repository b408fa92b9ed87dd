/*
 * Moves this object's local height back and forth between 6 and 0 forever: Start sets each target
 * and speed, waits until the object is within 0.1 of it, then sets the camera shake flag, while
 * Update does the stepping.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TetoEspinhos : MonoBehaviour {
	[HideInInspector]
	public float destiny ;
	[HideInInspector]
	public float speed ;
	[HideInInspector]public Transform myTransform;

	// Use this for initialization
	public IEnumerator  Start (){
		myTransform = transform;
		while (true) {
			yield return new WaitForSeconds (1);
			destiny = 6;
			speed = 2;
			yield return new WaitForSeconds (2.8f);
			// Polls every 0.2 seconds, so the shake can come up to 0.2 seconds after arrival.
			while(Mathf.Abs(myTransform.localPosition.y - destiny) > 0.1f )
				yield return new WaitForSeconds (0.2f);
			NewCameraMovement.shake = true;
			yield return new WaitForSeconds (1);
			destiny = 0;
			speed = 3;
			yield return new WaitForSeconds (2);
			while(Mathf.Abs(myTransform.localPosition.y - destiny) > 0.1f )
				yield return new WaitForSeconds (0.2f);
			NewCameraMovement.shake = true;
		}
	}
	
	// Update is called once per frame
	public void  Update (){
		if (Time.timeScale != 1)
			return;
			
		myTransform.localPosition = new Vector3 (myTransform.localPosition.x, Mathf.MoveTowards (myTransform.localPosition.y, destiny, PlayerController.myDeltaTime * speed), myTransform.localPosition.z);
	}
}
