/*
 * Spins the object about its y axis at 120 degrees per second, one full turn every three seconds.
 */
using UnityEngine;

[System.Serializable]
public class KillBox : MonoBehaviour {

	public Transform myTransform;
	
	public virtual void Start () {
		
		myTransform = transform;
		
	}
	
	public virtual void Update () {
		
		myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, myTransform.eulerAngles.y - 120 * Time.deltaTime, myTransform.eulerAngles.z);
		
	}
	
}
