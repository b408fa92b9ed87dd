/*
 * Turns this object's collider on four seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class LigarCollider : MonoBehaviour
{
	public IEnumerator Start () 
	{
		yield return new WaitForSeconds(4);
		collider.enabled = true;
	}
}
