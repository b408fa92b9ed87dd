/*
 * While enabled and on screen, every tempo seconds it plays its sound, turns all children on and
 * then hides one of them. f moves to the next child each time.
 */
using UnityEngine;
using System.Collections;

public class BlocosInvisiveis : MonoBehaviour {

	[HideInInspector]
	public float f;
	[HideInInspector]
	public float i;
	public float tempo;

	void OnEnable () {
		f =  0;
		StartCoroutine(Blocos());
	}

	IEnumerator Blocos () {

		while (enabled) {
			if (renderer.isVisible) {
				audio.Play();
				i = 0;
				// Wraps the index: with three children the hidden one goes 0, 1, 2, 0.
				if (f > transform.GetChildCount()-1) {
					f = 0;
				} 
				for (i=0; i <= transform.GetChildCount()-1; i = i+1) {
					transform.GetChild((int)i).gameObject.SetActive(true);
				}

				transform.GetChild((int)f).gameObject.SetActive(false);
				f = f+1;
			}
			yield return new WaitForSeconds(tempo);
		}

	}
}
