/*
 * While enabled, the cannon waits 1 + delay seconds. It then loops: show itself, play the charge
 * sound, fire numeroTiros thunderFollower copies 0.2 s apart, hide, and wait tempo seconds.
 */
using UnityEngine;
using System.Collections;

public class EletricCannon : MonoBehaviour {

	public float tempo;

	public GameObject thunderFollower;

	public bool working;
	[HideInInspector]
	public int i;

	public float delay;
	public int numeroTiros;

	public AudioClip charge;
	public AudioClip fire;

	void OnEnable () 
	{
		renderer.enabled = false;
		StartCoroutine("Cannon");
	}

	IEnumerator Cannon(){
		working = true;
		yield return new WaitForSeconds(1);
		yield return new WaitForSeconds(delay);
		while(true)
		{
			renderer.enabled = true;
			audio.PlayOneShot(charge);
			yield return new WaitForSeconds(0.3f);
			for(i = 0; i<numeroTiros; i++)
			{
				yield return new WaitForSeconds(0.2f);
				audio.PlayOneShot(fire);
				Instantiate(thunderFollower, transform.position,Quaternion.Euler(new Vector3(0,0,0)));
			}
			renderer.enabled = false;
			yield return new WaitForSeconds(tempo);
		}
	}

	void OnDisable () {
		// Stopping by name matches the string form used in OnEnable; re-enabling restarts from the
		// initial wait.
		StopCoroutine("Cannon");
	}

}
