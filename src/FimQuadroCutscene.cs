/*
 * Shows one cutscene panel. After delay it fades the preto overlay out, waits until texto has been
 * destroyed, fades the overlay back in, then activates proximo and removes itself. Pressing any
 * listed key loads MainMenu at any point.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FimQuadroCutscene : MonoBehaviour {

	public GameObject texto, preto, proximo;
	public float delay;
	public bool ligarMusica;
	[HideInInspector]
	public bool colorir = false;
	[HideInInspector]
	public int i;

	public IEnumerator Start () {
		yield return new WaitForSeconds(delay);
		if(ligarMusica)
			GameObject.Find("Musica1").audio.Play();
		i = 0;
		// Five steps of 0.25, one every 0.2 s, lower alpha by 1.25 in total, so an overlay that
		// starts at 1 ends below zero. The second fade first resets alpha to 0 and then raises it
		// by the same 1.25.
		while(i < 5){
			preto.renderer.material.color = new Color(preto.renderer.material.color.r,
			                                           preto.renderer.material.color.g, 
			                                           preto.renderer.material.color.b, 
			                                           preto.renderer.material.color.a - 0.25f);
			yield return new WaitForSeconds(.2f);
			Debug.Log("eu");
			i++;
		}
		while(true){
			yield return new WaitForSeconds(.3f);
			// texto compares equal to null once the object it refers to has been destroyed, and
			// that ends this wait.
			if(texto == null)
				break;
		}
		if(animation != null)
			animation.Stop();
		preto.renderer.material.color = new Color(preto.renderer.material.color.r,
		                                          preto.renderer.material.color.g, 
		                                          preto.renderer.material.color.b, 
		                                          0);
		i = 0;
		while(i < 5){
			preto.renderer.material.color = new Color(preto.renderer.material.color.r,
			                                           preto.renderer.material.color.g, 
			                                           preto.renderer.material.color.b, 
			                                           preto.renderer.material.color.a + 0.25f);
			yield return new WaitForSeconds(.2f);
			Debug.Log("eu");
			i++;
		}
		proximo.SetActive (true);
		Destroy (gameObject);
	}
	
	public void Update () {
		if (Input.GetKeyDown(Controles.pular) || Input.GetKeyDown(Controles.pausar) || Input.GetKeyDown(Controles.atirar) || Input.GetKeyDown ("space") || Input.GetKeyDown ("return") || Input.GetKeyDown ("escape")) 
			Application.LoadLevel("MainMenu");
	}
}
