/*
 * Hides every child renderer, waits delay seconds and plays the AudioSource if present. It then
 * reveals the children in index order, one each 0.15 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Porta : MonoBehaviour
{

	public int i;
	public float delay;
	
	public virtual IEnumerator Start ()
	{
		i = 0;
		while (i < transform.childCount) {
			transform.GetChild (i).renderer.enabled = false;
			i++;
		}
		yield return new WaitForSeconds (delay);
		if ((AudioSource)GetComponent (typeof(AudioSource)) != null) {
			audio.Play ();
		}
		i = 0;
		while (i < transform.childCount) {
			yield return new WaitForSeconds (0.15f);
			transform.GetChild (i).renderer.enabled = true;
			i++;
		}
	}
}
