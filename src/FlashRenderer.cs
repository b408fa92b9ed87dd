using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class FlashRenderer : MonoBehaviour {
	public float tempo;
	public bool stop;
	public void OnEnable() 
	{
		// The stop flag stops a second enable from starting another blink loop while the first is
		// still running.
		if(!stop){
		StartCoroutine (Flash());
		stop = true;
		}
	}
	public IEnumerator Flash() 
	{
		// The loop checks enabled only after both waits, so the renderer can be left hidden when
		// the script is disabled.
		while (enabled)
		{
			renderer.enabled = true;
			yield return new WaitForSeconds(tempo);
			renderer.enabled = false;
			yield return new WaitForSeconds(tempo);
		}
		stop = false;
	}
	public void OnDisable() 
	{
		// Ends the running loop, so an enable soon after starts one loop rather than a second.
		StopAllCoroutines();
		stop = false;
	}
}
