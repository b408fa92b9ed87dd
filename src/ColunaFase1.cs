/*
 * When it becomes visible, the column activates its explosions and starts MoveUntil, while its
 * sprite shakes only for the first 2 seconds.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class ColunaFase1 : MonoBehaviour {
	public GameObject sprite;
	public GameObject explosoes;
	

public	IEnumerator OnBecameVisible() {
 	explosoes.SetActive(true);
	sprite.GetComponent<Shake>().enabled = true;
	GetComponent<MoveUntil>().enabled = true;
	yield return new WaitForSeconds(2);
	sprite.GetComponent<Shake>().enabled = false;
}

}
