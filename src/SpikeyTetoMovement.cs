/*
 * Drops the parent object onto the floor beside a layer-9 object that enters this trigger, then
 * leaves a platform in its place. The trigger picks a side and casts a ray down to find the
 * landing point, Update eases the parent there, and on arrival spawns the platform prefab and sets
 * the parent's EnemyHit life to zero.
 */
using UnityEngine;

public class SpikeyTetoMovement : MonoBehaviour {

	public float distancia;
	public GameObject spikeyPlataforma;
	public LayerMask collisionMask;
	public float fallSpeed;
	
	[HideInInspector]
	public Transform spikey;
	[HideInInspector]
	public bool move;
	[HideInInspector]
	public float posX;
	[HideInInspector]
	public Vector3 finalPos;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;

	// Use this for initialization
	void Start ()
	{
		posX = distancia;
		spikey = transform.parent;
	}
	
	void OnTriggerEnter(Collider hit){
		if (hit.gameObject.layer == 9){
			// The side is taken from where the intruder is: with distancia 2 and the intruder to
			// the left, posX becomes -2.
			posX = Mathf.Abs(posX);
			if (hit.gameObject.transform.position.x < transform.position.x)
				posX = -Mathf.Abs(posX);
			DetectarFinalPos();
			// Off during the fall so the drop cannot restart. It is turned back on after landing,
			// and stays on when no floor was found.
			collider.enabled = !move;
		}
	}
	
	public virtual void DetectarFinalPos (){
		// Ray starts posX across and 3 units below the parent, pointing straight down.
		ray = new Ray(spikey.position +
		(Vector3)new Vector2(posX, -3),
		new Vector2(0, -1));
		Debug.DrawRay(ray.origin, ray.direction);
		if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask)){
			finalPos = hit.point;
			// Lands 0.3 below the hit surface; with no hit, move stays false and nothing falls.
			finalPos.y -= 0.3f;
			move = true;
		}
	}
	
	void Update (){
		if (move){
			spikey.position = Vector3.Lerp(spikey.position,
				new Vector3( finalPos.x, finalPos.y - 1, 0), fallSpeed * Time.deltaTime);
			if (spikey.position.y - finalPos.y < 0.15f){
				Instantiate(spikeyPlataforma, spikey.position, spikey.rotation);
				((EnemyHit)spikey.GetComponent(typeof(EnemyHit))).life = 0;
				collider.enabled = true;
				posX = distancia;
				move = false;
			}
				
		}
	}
	
	/// <summary>
	/// Leaving the screen mid-fall removes the parent.
	/// </summary>
	void OnBecameInvisible (){
		if (move == true)
			Destroy(spikey.gameObject);
	}
}
