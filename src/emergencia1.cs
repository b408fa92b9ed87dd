/*
 * Plays the attached audio seven times, one second apart, then waits one more second and loads the
 * Emergencia2 scene.
 */
using UnityEngine;
using System.Collections;

public class emergencia1 : MonoBehaviour
{
	public int i;
	
	IEnumerator Start ()
	{
		for(i = 0; i < 7; i++)
		{
			yield return new WaitForSeconds(1);
			audio.Play();
		}
		
		yield return new WaitForSeconds(1);
		
		Application.LoadLevel("Emergencia2");
	}
}
