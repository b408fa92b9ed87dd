/*
 * Every 0.3 seconds writes "x" plus CharacterStats.numeroItems, for example "x3", into this
 * TextMesh and copies it to the first child's TextMesh.
 */
using UnityEngine;
using System.Collections;

public class BombasHUD : MonoBehaviour
{
	public GameObject sombra;
	public bool numeroItems;
	public IEnumerator  Start ()
	{
		sombra = transform.GetChild (0).gameObject;
		for (;;) {
			yield return new WaitForSeconds (.3f);
			((TextMesh)(GetComponent (typeof(TextMesh)))).text = "x" + CharacterStats.numeroItems.ToString ();
			((TextMesh)(sombra.GetComponent (typeof(TextMesh)))).text = ((TextMesh)(GetComponent (typeof(TextMesh)))).text;
		}
	}
}
