/*
 * Starts a boss fight once, the first time the player collides with this object. It tags and later
 * releases a set of platforms, turns on the boss, fades the current music over about three
 * seconds, and then turns on the boss music, the bossBar and the textBox on timed steps before
 * destroying itself. Start separately caches the CameraOrto transform and sets stopcam after one
 * second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RoboGiganteTrigger : MonoBehaviour {

	public GameObject bossBar;
	
	public GameObject[] plataformasCair;
	
	public GameObject roboGigante;
	
	public GameObject fakePlataformaBase;
	
	[HideInInspector]
	public GameObject player;
	
	[HideInInspector]
	public bool done;
	
	[HideInInspector]
	public int i;
	
	public GameObject music;
	
	public GameObject bossMusic;
	
	[HideInInspector]
	public bool musicShift;
	
	public GameObject textBox;
	
	[HideInInspector]
	public bool stopcam;
	
	[HideInInspector]
	public Transform camorto;
	
	public IEnumerator Start (){
		camorto = GameObject.Find("CameraOrto").transform;
		yield return new WaitForSeconds(1);
		stopcam = true;
	}
	
	public void Update (){
		// Subtracting deltaTime/3 each frame takes a volume of 1 down to 0 in about 3 s.
		if(musicShift)music.audio.volume -= Time.deltaTime/3;
	}
	
	public IEnumerator OnCollisionEnter ( Collision hit ){
		// The done flag, together with turning off this collider, keeps a second collision from
		// restarting the sequence.
		if((hit.gameObject.tag == "Player") && !done){
			player = hit.gameObject;
			done = true;
			i = 0;
			for(;i<plataformasCair.Length;i++) plataformasCair[i].tag = "NaoRespawn";
			fakePlataformaBase.collider.enabled = false;
			roboGigante.SetActive(true);
			collider.enabled = false;
			musicShift = true;
			yield return new WaitForSeconds(3.5f);
			bossMusic.SetActive(true);
			i = 0;
			// For each platform, the loop body turns on Shake, and the increment part turns on
			// Move and FallingPlatform, sets the tag again and advances i.
			for(;i<plataformasCair.Length; (( plataformasCair[i].GetComponent(typeof(Move)) as Move)).enabled = true, (( plataformasCair[i].GetComponent(typeof(FallingPlatform)) as FallingPlatform)).enabled = true, plataformasCair[i].tag = "NaoRespawn", i++) (( plataformasCair[i].GetComponent(typeof(Shake)) as Shake)).enabled = true;
			yield return new WaitForSeconds(2);
			bossBar.SetActive(true);
			yield return new WaitForSeconds(2);
			textBox.SetActive(true);
			// Destroying this object ends the coroutine, so this step is last.
			Destroy(gameObject);
		}
	}
}
