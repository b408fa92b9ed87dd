/*
 * Stops whatever the shared Audio1 object plays, then plays this clip once through it.
 */
using UnityEngine;

public class EfeitoSonoro : MonoBehaviour {

	[HideInInspector]
	public static GameObject source;
	public AudioClip audioClip;
	
	void Start(){
		if(source==null)
			source = GameObject.Find("Audio1");
		source.audio.Stop();
		source.audio.PlayOneShot(audioClip);
	}
}
