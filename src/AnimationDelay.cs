/*
 * Enables this object's Animator delay seconds after Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AnimationDelay : MonoBehaviour {
	public float delay;
	IEnumerator Start () {
		yield return new WaitForSeconds(delay);
		GetComponent<Animator>().enabled=true;
	}
}
