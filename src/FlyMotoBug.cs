/*
 * Slides along x at velocidade units per second; a collision with layer 10 sets its EnemyHit life
 * to zero.
 */
using UnityEngine;

[System.Serializable]
public class FlyMotoBug : MonoBehaviour {

	public float velocidade;
	
	public virtual void Update () {
		
		transform.position = new Vector3(transform.position.x + velocidade * Time.deltaTime, transform.position.y, transform.position.z);
		
	}
	
	public virtual void OnCollisionEnter(Collision hit) {
		
		if(hit.gameObject.layer == 10)
			GetComponent<EnemyHit>().life = 0;
		
	}
	
}
