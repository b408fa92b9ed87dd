/*
 * Spawns the next playable character: Start places this sprite 6 units from the camera on the side
 * gravity pulls from, then sets startDescend; Update moves it along gravity until a raycast finds
 * a landing surface; BeginPlayer then plays three sprites, activates and orients jogador at that
 * spot, sets AimControl.canShoot and destroys this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CharacterBegin : MonoBehaviour {
public	Ray ray;
public	RaycastHit hit;
public	LayerMask collisionMask;
public	bool stop;
public	Sprite[] sprites;
[HideInInspector]
public	int gravidade;
[HideInInspector]
public	int i;
[HideInInspector]
public	int f;
[HideInInspector]
public	bool firstChar;
[HideInInspector]
public	bool startDescend;
[HideInInspector]
public	GameObject jogador;
[System.NonSerialized] [HideInInspector]
public static	GameObject destinedObject;

IEnumerator Start () {
	// Mathf.Sign returns 1 for zero, so gravidade becomes 1 or -1 and every offset below simply
	// flips with it.
	gravidade = (int)Mathf.Sign(gravidade);
	Vector3 scale = transform.localScale;
	scale.y = 1 * gravidade;
	transform.localScale = scale;
	jogador.GetComponent<killPlayer>().mesh.renderer.enabled = true;
	
	if(firstChar){
		stop = true;
		yield return new WaitForSeconds(1);
		firstChar = false;
		stop = false;
	}
	
	while(transform.position.x != GameObject.Find("PlayerSpawn").transform.position.x){
		Vector3 pos = transform.position;
		pos.x = GameObject.Find("PlayerSpawn").transform.position.x;
		transform.position = pos;
		pos = transform.position;
		pos.y = GameObject.Find("CameraOrto").transform.position.y + gravidade*6;
		transform.position = pos;
		// Waits in 0.2 s steps while the sprite is more than 20 units from the camera, then
		// rechecks the x snap.
		while(Vector3.Distance(transform.position, GameObject.Find("CameraOrto").transform.position) > 20){
			yield return new WaitForSeconds(0.2f);
			Debug.Log(Vector3.Distance(transform.position, GameObject.Find("CameraOrto").transform.position));
		}
		yield return new WaitForSeconds(0.4f);
	}
	
	startDescend = true;
}

void Update(){
	for(f=-1; f<1; f++){
		// f is -1 then 0, and Mathf.Sign(0) is 1, so the rays start half a unit either side of
		// centre and half a unit toward gravity.
		ray = new Ray(transform.position + (Vector3)new Vector2(0.5f * Mathf.Sign(f), -gravidade/2f), new Vector2(0, -1* gravidade));
		Debug.DrawRay(ray.origin, ray.direction);
		if(!stop){	
		// The ray covers exactly one frame of the 19 units per second descent, so a surface is
		// caught before the sprite passes it; a non-null destinedObject limits landing to that
		// object.
		if (Physics.Raycast(ray, out hit, 19 * Mathf.Abs(gravidade) * Time.deltaTime, collisionMask)) {
			if(destinedObject == null || hit.transform.gameObject == destinedObject){
				Vector3 pos = transform.position;
				pos.y = hit.point.y - gravidade*0.1f;
				transform.position = pos;
				stop = true;
				
				StartCoroutine(BeginPlayer());
				break;
			}
		}
		}
	}
	if(!stop && startDescend){
		Vector3 pos = transform.position;
		pos.y = transform.position.y - 19 * gravidade * Time.deltaTime;
		transform.position = pos;
	}
}

IEnumerator BeginPlayer(){
	for(i = 0; i< 3; i++){
		GetComponent<SpriteRenderer>().sprite = sprites[i];
		yield return new WaitForSeconds(0.1f);

	}
	jogador.gameObject.SetActive(true);	
	
	jogador.transform.position = transform.position;
	Vector3 pos = jogador.transform.position;
	pos.y = jogador.transform.position.y+0.7f*gravidade;
	jogador.transform.position = pos;
	
	Vector3 scale = jogador.transform.localScale;
	scale.y = 1 * gravidade;
	jogador.transform.localScale = scale;
	
	AimControl.canShoot = true;
	Destroy(this.gameObject);
	

}
}
