/*
 * Waits three seconds and shakes the mente object for one second. It then switches mente to sprite
 * frames, stops the shake, activates its first child and plays this object's animation.
 */
using UnityEngine;
using System.Collections;

public class MenteDidiCorrida : MonoBehaviour {
	public GameObject mente;

	public virtual IEnumerator  Start (){
		yield return new WaitForSeconds(3);
		((Shake)mente.GetComponent(typeof(Shake))).enabled = true;
		yield return new WaitForSeconds(1);
		((SpriteFrames)mente.GetComponent(typeof(SpriteFrames))).enabled = true;
		((Shake)mente.GetComponent(typeof(Shake))).enabled = false;
		mente.transform.GetChild(0).gameObject.SetActive(true);
		animation.Play();
	}
}
