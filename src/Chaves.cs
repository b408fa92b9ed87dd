/*
 * A collectible key: it removes itself when the key flag is already 1. On touching the Player it
 * plays its sound, sets the flag and hides, then is destroyed after the sound has had time to
 * start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Chaves : MonoBehaviour {

public	void Start () {
	if(CharacterStats.encontrouChave == 1) Destroy(this.gameObject);
}

public	IEnumerator OnCollisionEnter(Collision hit){
	if(hit.gameObject.tag == "Player"){
	audio.Play();
	CharacterStats.encontrouChave = 1;
	renderer.enabled = false;
	Destroy(transform.GetChild(0).gameObject);
	yield return new WaitForSeconds(0.5f);
	
	Destroy(this.gameObject);
}
}
}
