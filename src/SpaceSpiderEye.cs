/*
 * Animates an eye by sliding the material's texture offset across a strip of frames about 0.1428
 * wide, and switches the object between layers 15 and 16 as it closes and opens. Other code sets
 * the blink, look, close or open flag; Update starts the matching routine once and clears the
 * flag. Close and open share the offset field, so open steps back from wherever close stopped.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpaceSpiderEye : MonoBehaviour {
	public float i;
	public float randomInt;
	public Vector2 offset;
	public float offsetX;
	public bool blink;
	public bool look;
	public bool close;
	public bool open;

	public void Start () {
		offsetX = 0.1428f;
		offset.x = 0.4287f;
	}

	public void Update () {
		if(blink) {
			StartCoroutine(Bli());
			blink = false;
		}
		if(look) {
			Lok();
			look = false;
		}
		if(close) {
			StartCoroutine(Clos());
			close = false;
		}
		if(open) {
			StartCoroutine(Opn());
			open = false;
		}
	}

	public IEnumerator Bli () {
		GetComponent<Transform>().gameObject.layer = 15;
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0));
		offset.x = 0;
		offsetX = Mathf.Abs(offsetX);
		// Example: the offset goes 0.1428, 0.2856, 0.4284, then offsetX is negated after the third
		// step and the offset walks back toward 0 over the last three.
		for(i = 0; i < 6;) {
			offset.x += offsetX;
			// Leaving the 0 to 1 range ends the loop by setting i to 20 and makes the eye look
			// instead.
			if(offset.x < 0 || offset.x > 1) {
				look = true;
				i = 20;
			}
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
			i ++;
			yield return new WaitForSeconds(0.15f);
			if(i == 3) {
				offsetX = -offsetX;
				GetComponent<Transform>().gameObject.layer = 16;
			}
		}
		GetComponent<Transform>().gameObject.layer = 15;
	}

	public void Lok () {
		GetComponent<Transform>().gameObject.layer = 15;
		offset.x = 0.714f;
		if(SpaceSpider.deltaX > 0) {
			offset.x = 0.8568f;
		}
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
		// Only the field is cleared; the material keeps the look frame.
		offset.x = 0;
	}

	public IEnumerator Clos () {
		GetComponent<Transform>().gameObject.layer = 16;
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0));
		offset.x = 0;
		offsetX = Mathf.Abs(offsetX);
		for(i = 0; i < 3; i ++) {
			if(offset.x < 0 || offset.x > 1) {
				look = true;
				i = 20;
			}
			offset.x += offsetX;
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
			yield return new WaitForSeconds(0.2f);
		}
		GetComponent<Transform>().gameObject.layer = 16;
	}

	public IEnumerator Opn () {
		GetComponent<Transform>().gameObject.layer = 15;
		for(i = 0; i < 3; i ++) {
			if(offset.x < 0 || offset.x > 1) {
				look = true;
				i = 20;
			}
			offset.x -= offsetX;
			GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
			yield return new WaitForSeconds(0.2f);
		}
		GetComponent<Transform>().gameObject.layer = 15;
	}
}
