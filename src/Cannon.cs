/*
 * Runs a cannon loop that flips through sprite frames by shifting the texture offset and fires two
 * kinds of projectile per cycle, balaN halfway and balaD at the end. A shot is fired and its sound
 * played only when the sprite is visible and the cannon is horizontally close to the "CameraOrto"
 * object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Cannon : MonoBehaviour
{
	public GameObject sprite;
	public float tempo;
	public GameObject balaN;
	public GameObject balaD;

	[HideInInspector]
	public GameObject balaAtual;
	[HideInInspector]
	public Transform cameraOrto;
	public AudioClip explosionAudio;
	
	/// <summary>
	/// Each enable starts a new firing loop after looking up the camera.
	/// </summary>
	public void OnEnable() {
		cameraOrto = GameObject.Find("CameraOrto").transform;
		StartCoroutine(Fire());
	}

	public IEnumerator Fire() {

		yield return new WaitForSeconds(0.5f);
		// One pass takes 2.1 seconds: two halves of 1.05 seconds, each ending in a shot check. The
		// loop ends on the next pass after the component is disabled.
		while(enabled) {
			// Offsets step in sixths of the texture, 0 to 1/3 for the first half and 1/2 to 5/6
			// for the second.
			sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0));
			yield return new WaitForSeconds(0.3f);
			sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.16666f, 0));
			yield return new WaitForSeconds(0.15f);
			sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.333333f, 0));
			yield return new WaitForSeconds(0.15f);
			sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.16666f, 0));
			yield return new WaitForSeconds(0.15f);
			sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0));
			if(sprite.renderer.isVisible)
			if(Mathf.Abs(transform.position.x - cameraOrto.position.x) < 7.4f)
			{
				// Stopping first keeps a previous shot's sound from overlapping this one.
				GameObject.Find("Audio1").audio.Stop();
				GameObject.Find("Audio1").audio.PlayOneShot(explosionAudio);
				balaAtual = (GameObject)Instantiate(balaN, transform.position, transform.rotation);
			}
			
			yield return new WaitForSeconds(0.3f);
			sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.5f, 0));
			yield return new WaitForSeconds(0.3f);
			sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.6666f, 0));
			yield return new WaitForSeconds(0.15f);
			sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.8333333f, 0));
			yield return new WaitForSeconds(0.15f);
			sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.666666f, 0));
			yield return new WaitForSeconds(0.15f);
			sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.5f, 0));
			if(sprite.renderer.isVisible)
			if(Mathf.Abs(transform.position.x - cameraOrto.position.x) < 7)
			{
				GameObject.Find("Audio1").audio.Stop();
				GameObject.Find("Audio1").audio.PlayOneShot(explosionAudio);
				balaAtual = (GameObject)Instantiate(balaD, transform.position, transform.rotation);
			}
			yield return new WaitForSeconds(0.3f);
		}
	}

}
