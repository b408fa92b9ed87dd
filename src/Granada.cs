/*
 * Pushes the rigidbody down with a constant extra force every physics step.
 */
using UnityEngine;

[System.Serializable]
public class Granada : MonoBehaviour {

	public virtual void FixedUpdate () {
		
		rigidbody.AddForce(-Vector3.up * 10);
		
	}
	
}
