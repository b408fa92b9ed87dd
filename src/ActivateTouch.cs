/*
 * When a Player-tagged object collides, waits tempo seconds, then disables this collider,
 * activates objeto, unparents its first child and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ActivateTouch : MonoBehaviour {
	public GameObject objeto;

	public float tempo;

	IEnumerator OnCollisionEnter (Collision hit) {
		if(hit.gameObject.tag=="Player"){
			yield return new WaitForSeconds(tempo);
			collider.enabled=false;
			objeto.SetActive(true);
			
			//retira os pais do player
			if(transform.childCount>0 && transform.GetChild(0)!=null)transform.GetChild(0).parent=null;
			Destroy(gameObject);
		
		}
	}
}
