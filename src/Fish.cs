/*
 * One script plays two roles, chosen by caller. A caller spawns a copy of fish at its own position
 * every delay seconds, forever, as long as a player exists and stands less than one unit right of
 * the camera. A non-caller jumps to the camera position plus (9, -5) at z 0. It then checks every
 * half second and destroys itself once it is more than 10 units from the camera horizontally.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class Fish : MonoBehaviour {
	[HideInInspector]
	public Transform mainCamera;
	
	public float delay;
	public GameObject fish;
	
	public bool caller;
	
	public IEnumerator Start() 
	{
		mainCamera = GameObject.Find("CameraOrto").transform;
		if(caller)
		{
			while (true)
			{
				yield return new WaitForSeconds(delay);
				
				if(GameObject.FindWithTag("Player") != null)
				{
					if(!(GameObject.FindWithTag("Player").transform.position.x - mainCamera.position.x >= 1))
					{
						Instantiate(fish, transform.position, Quaternion.Euler (Vector3.zero));
					}
				}
			}
		}
		transform.position = GameObject.Find("CameraOrto").transform.position + (Vector3)new Vector2(9, -5);
		transform.position = new Vector3 (transform.position.x, transform.position.y, 0);
		
		while (!caller)
		{
			yield return new WaitForSeconds(0.5f);
			
			if(Mathf.Abs(transform.position.x - GameObject.Find("CameraOrto").transform.position.x) > 10)
			{
				Destroy(gameObject);
			}
		}
	}
}
