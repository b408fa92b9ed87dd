/*
 * Lowers its parent toward destinedY once a "Player"-tagged collider enters this trigger. It
 * activates each particulas object and sets move, so Update steps the parent at speed units per
 * second. Three seconds later it untags the parent and destroys itself, which ends the motion.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class plataformaFase1 : MonoBehaviour {

	public float speed;
	public float destinedY;

	public GameObject[] particulas;

	[HideInInspector]
	public bool move;
	[HideInInspector]
	public int i;

	public void Start (){
		transform.parent.gameObject.tag = "Moving";
	}

	public IEnumerator OnTriggerEnter (Collider hit){
		// The move check keeps later entries from triggering again.
		if (hit.gameObject.tag == "Player" && !move) {
			for (i = 0; i < particulas.Length; i++) {
				particulas[i].SetActive(true);
			}
			move = true;
			yield return new WaitForSeconds( 3);
			transform.parent.gameObject.tag = "Untagged";
			Destroy(gameObject);
		}
	}

	public void Update (){
		if (move){
			Vector3 parentPosition = transform.parent.position;
			parentPosition.y = Mathf.MoveTowards(parentPosition.y, destinedY, speed * Time.deltaTime);
			transform.parent.position = parentPosition;
		}
	}

}
