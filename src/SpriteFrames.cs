/*
 * Cycles a sprite through its frames every tempo seconds, but only while the renderer is visible
 * and the component is enabled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpriteFrames : MonoBehaviour {
	public Sprite[] frames;
	public float tempo;
	[HideInInspector]
	public SpriteRenderer spriteComponent;
	[HideInInspector]
	public int i;

	public void OnBecameVisible () {
		if(GetComponent<Renderer>().isVisible) {
			spriteComponent = GetComponent<SpriteRenderer>();
			// Stopping first keeps a single loop running; the string form is used because the loop
			// is started by name.
			StopCoroutine("Frames");
			if(enabled)
				StartCoroutine("Frames");
		}
	}

	public IEnumerator Frames () {
		for(i = 0; ;) {
			yield return new WaitForSeconds(tempo);
			spriteComponent.sprite = frames[i];
			i ++;
			if(i >= frames.Length)
				i = 0;
		}
	}

	public void OnBecameInvisible () {
		StopCoroutine("Frames");
	}

	public void OnDisable () {
		StopCoroutine("Frames");
	}
}
