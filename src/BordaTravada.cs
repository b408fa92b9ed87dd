/*
 * Steps the object by movement, times steps in all, waiting timeBetween after each; i counts the
 * steps done.
 */
using UnityEngine;
using System.Collections;

public class BordaTravada : MonoBehaviour
{
	public Vector3 movement;
	public int times;
	public float timeBetween;
	[HideInInspector]
	public int i;
	
	public IEnumerator Start ()
	{
		while (i < times) {
			transform.position = transform.position + movement;
			yield return new WaitForSeconds (timeBetween);
			i++;
		}
	}
}
