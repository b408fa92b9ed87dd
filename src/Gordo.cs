/*
 * On enable, spawns a background copy at canhao and moves to limiteY. After one second it slides
 * at speed back to the height it started at and then enables FlyBlade. Atirar sets up the move,
 * and Update performs it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Gordo : MonoBehaviour {

	public GameObject gordoBackground;
	public GameObject canhao;
	public float limiteY;
	[HideInInspector]
	public bool move;
	[HideInInspector]
	public float destinoY;
	public float speed;

	public void OnEnable () {
		StartCoroutine(Atirar());
	}

	public IEnumerator Atirar () {
		// Waiting one frame means the height read here includes any move made right after
		// enabling.
		yield return null;
		if (gameObject.active)
		{
		destinoY = transform.position.y;
		Instantiate(gordoBackground,canhao.transform.position,Quaternion.Euler(Vector3.zero));
		Vector3 pos = transform.position;
		pos.y = limiteY;
		transform.position = pos;
		yield return new WaitForSeconds(1);
		move = true;
		}
	}
	
	public void Update () {
		if (move) {
			// If limiteY is at or below destinoY, the first frame goes straight to the else
			// branch.
			if (transform.position.y > destinoY) {
				Vector3 pos = transform.position;
				pos.y = transform.position.y - speed*Time.deltaTime;
				transform.position = pos;
			}
			else {
				move = false;
				GetComponent<FlyBlade>().enabled = true;
			}
		}
	}
}
