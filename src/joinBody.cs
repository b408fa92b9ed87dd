/*
 * After half a second it shakes the camera. Half a second later it spawns fireBoss at this x, the
 * shared static yPos and z 2, then destroys its parent object.
 */
using UnityEngine;
using System.Collections;

public class joinBody : MonoBehaviour
{
	public GameObject fireBoss;
	
	[System.NonSerialized]
	public static float yPos;
	
	public GameObject explosionObj;
	
	IEnumerator Start ()
	{
		yield return new WaitForSeconds(0.5f);

		NewCameraMovement.shake = true;
		
		yield return new WaitForSeconds(0.5f);
		
		Instantiate(fireBoss, new Vector3(transform.position.x, yPos, 2), transform.rotation);
		
		// Destroying the parent also removes this object with it, so the spawn happens only once.
		Destroy(transform.parent.gameObject);
	}
	
	/// <summary>
	/// Spawns explosionObj, unrotated, at the position of the active scene object named
	/// ExplosionObj.
	/// </summary>
	public virtual void ExplosionObj()
	{
		Instantiate(explosionObj, GameObject.Find("ExplosionObj").transform.position, Quaternion.Euler(Vector3.zero));
	}
}
