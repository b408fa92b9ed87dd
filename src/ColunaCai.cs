/*
 * When its renderer becomes visible, the column waits atraso seconds, then turns on its Shake and
 * MoveUntil components.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ColunaCai : MonoBehaviour {
	public float atraso;
	
[HideInInspector]	public Ray ray;
[HideInInspector]	public RaycastHit hit;
[HideInInspector]	public float c;
[HideInInspector]	public bool move;
public	IEnumerator OnBecameVisible() {
	yield return new WaitForSeconds(atraso);
	GetComponent<Shake>().enabled = true;
	GetComponent<MoveUntil>().enabled = true;
}
}
