/*
 * Toggles a snow effect and drives PlayerController's especialMov flags. OnEnable handles two
 * marker objects by name, turning NeveParent's first child off or on and destroying itself.
 * Otherwise it silences both particle systems and starts neveFunction, which alternates right and
 * left phases forever.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Neve : MonoBehaviour
{
	[HideInInspector]
	public ParticleSystem neutra;
	[HideInInspector]
	public ParticleSystem direita;
	[HideInInspector]
	public ParticleSystem esquerda;

	public virtual void OnEnable ()
	{
		// Object.Destroy takes effect at the end of the frame, so both marker branches still go on
		// to the particle lookup and coroutine start below.
		if (gameObject.name == "TurnOffNeve") {
			GameObject.Find ("NeveParent").transform.GetChild (0).gameObject.SetActive (false);
			PlayerController.especialMov = false;
			PlayerController.especialMovEsquerda = false;
			PlayerController.especialMovDireita = false;
			Object.Destroy (gameObject);
		}
		if (gameObject.name == "TurnOnNeve") {
			GameObject.Find ("NeveParent").transform.GetChild (0).gameObject.SetActive (true);
			Object.Destroy (gameObject);
		}
		direita = GameObject.Find ("ParticulaNeveE-D").GetComponent (typeof(ParticleSystem)) as ParticleSystem;
		esquerda = GameObject.Find ("ParticulaNeveD-E").GetComponent (typeof(ParticleSystem)) as ParticleSystem;
		direita.enableEmission = false;
		esquerda.enableEmission = false;
		StartCoroutine (neveFunction ());
	}

	public virtual IEnumerator neveFunction ()
	{
		yield return new WaitForSeconds(1.5f);
		// The particle systems are looked up again after the delay rather than reusing the ones
		// found in OnEnable.
		direita = GameObject.Find ("ParticulaNeveE-D").GetComponent (typeof(ParticleSystem)) as ParticleSystem;
		esquerda = GameObject.Find ("ParticulaNeveD-E").GetComponent (typeof(ParticleSystem)) as ParticleSystem;
		// One cycle lasts 13 s: 2 idle, 4 of right emission, 1 with the right flag still on, 2
		// idle, then 4 of left emission.
		while (true) {
			PlayerController.especialMov = false;
			PlayerController.especialMovEsquerda = false;
			PlayerController.especialMovDireita = false;
			yield return new WaitForSeconds(2);
			PlayerController.especialMov = true;
			PlayerController.especialMovDireita = true;
			direita.enableEmission = true;
			yield return new WaitForSeconds(4);
			direita.enableEmission = false;
			yield return new WaitForSeconds(1);
			PlayerController.especialMov = false;
			PlayerController.especialMovDireita = false;
			yield return new WaitForSeconds(2);
			PlayerController.especialMov = true;
			PlayerController.especialMovEsquerda = true;
			esquerda.enableEmission = true;
			yield return new WaitForSeconds(4);
			esquerda.enableEmission = false;
			PlayerController.especialMov = false;
			PlayerController.especialMovEsquerda = false;
		}
	}
}
