/*
 * Keeps an object moving in a loop. Move is paused for 0.1 s on enable. Then, every 0.12 s, the
 * local position on each chosen axis is sent back to resetPos once it leaves the posMin to posMax
 * range.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CicloMovimento : MonoBehaviour {
public	bool vertical;
public	bool horizontal;
public	float posMin;
public	float posMax;
public	float resetPos;

public	void OnEnable() {
	GetComponent<Move>().enabled = false;
	StartCoroutine(Cycle());
}

public	IEnumerator Cycle(){
	yield return new WaitForSeconds(0.1f);
	GetComponent<Move>().enabled = true;
	while(true){
	yield return new WaitForSeconds(0.12f);
	if(vertical)
	if((posMin != 0 && transform.localPosition.y < posMin) || (posMax != 0 && !(transform.localPosition.y <= posMax))){
		Vector3 pos = transform.localPosition;
		pos.y = resetPos;
		transform.localPosition = pos;
	}
	if(horizontal)
	if((posMin != 0 && transform.localPosition.x < posMin) || (posMax != 0 && !(transform.localPosition.x <= posMax))){
		Vector3 pos = transform.localPosition;
		pos.x = resetPos;
		transform.localPosition = pos;
	}
	}
}
}
