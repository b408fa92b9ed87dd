/*
 * Waits two seconds, then plays its animation and checks every 0.3 seconds whether both light
 * objects are gone. Once they are, it destroys every object on layers 15, 16 and 17, spawns
 * myDeath, removes PortaAlpha and destroys itself. NextAttack plays one of two attack clips chosen
 * at random.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Alpha5 : MonoBehaviour {
	public GameObject light1;
	public GameObject light2;

	public AnimationClip attack1;
	public AnimationClip attack2;
	[HideInInspector]public int aleatorio;

	public GameObject myDeath;
	
	public GameObject explosao;
	
	IEnumerator Start () {
		yield return new WaitForSeconds(2);
		animation.Play();
		while(true){
			yield return new WaitForSeconds(0.3f);
			
			if(light1==null && light2==null){
				DestroyGameObjectsWithLayer(15);
				DestroyGameObjectsWithLayer(16);
				DestroyGameObjectsWithLayer(17);
				Instantiate(myDeath,transform.position,Quaternion.Euler(Vector3.zero));
				Destroy(GameObject.Find("PortaAlpha"));
				Destroy(gameObject);
			}
		}
	}

	public void NextAttack (){
		print("proximoAtaque");
		// Integer Random.Range excludes the upper bound, so this yields 0 or 1 with equal odds.
		aleatorio=Random.Range(0,2);
		if(aleatorio==0)animation.clip=attack1;
		else animation.clip=attack2;
		animation.Play();
	}
	
	public GameObject[] DestroyGameObjectsWithLayer (int layer) {
		GameObject[] gameObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));
		List<GameObject> gameObjectsWithLayer = new List<GameObject>();
		for(int i=0;i<gameObjects.Length;i++){
			if(gameObjects[i].layer==layer){
				Destroy(gameObjects[i]);
			}
		}
		return gameObjectsWithLayer.Count == 0 ? null : gameObjectsWithLayer.ToArray();
	}
}
