/*
 * Bounces the object vertically. FixedUpdate adds gravity to deltaY and casts a ray as long as
 * this step's travel. If that ray finds ground, deltaY is set to alturaPulo away from gravity and
 * the move is skipped.
 */
using UnityEngine;

[System.Serializable]
public class FireBallKick : MonoBehaviour {
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public LayerMask collisionMask;
	[HideInInspector]
	public float deltaY, gravidade;
	public float alturaPulo;
	public bool macacoChico;
	public bool gravidadeInvertida;

	// Use this for initialization
	public void Start () {
		gravidade = 1;
		if(gravidadeInvertida)
			gravidade = -gravidade;
	}

	public void FixedUpdate () {
		// With macacoChico set, the 13 units per second squared of gravity becomes 33. A gravidade
		// of -1 flips the sign.
		if(macacoChico)
			deltaY += -20*Time.deltaTime*gravidade;
		deltaY += -13*Time.deltaTime*gravidade;
		ray = new Ray(transform.position, new Vector2(0, deltaY));
		if((deltaY > 0 && gravidade < 0) || (deltaY < 0 && gravidade > 0)) {
			if(Physics.Raycast(ray, out hit, Mathf.Abs(deltaY)*Time.deltaTime, collisionMask)){
				Debug.DrawRay (ray.origin,ray.direction);
				deltaY = alturaPulo*gravidade;
				return;
			}
		}
		transform.position = new Vector3(transform.position.x, transform.position.y + deltaY*Time.deltaTime, transform.position.z);
	}
}
