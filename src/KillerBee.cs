/*
 * Patrols an enemy left and right, turning at obstacles, and stops to fire two shots from its
 * turret when something on layer 9 enters its trigger. The script moves its parent transform, so
 * the collider owner and the moving body are different objects. The velocity field carries the
 * direction and is zero while a burst is under way, which keeps a second trigger from starting
 * another.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KillerBee : MonoBehaviour {

	public GameObject bala;
	public float velocity;
	[HideInInspector]public float player;
	public LayerMask collisionMask;
	
	public GameObject turret;
	
	[HideInInspector]public float originalVelocity;
	[HideInInspector]public Transform myTransform;
	[HideInInspector]public Vector3 turretAim;
	
	[HideInInspector]public GameObject balaAtual;
	
	[HideInInspector]public float atualVelocity;
	
	[HideInInspector]public Ray ray;
	[HideInInspector]public RaycastHit hit;
	
	public virtual void Awake() {
		
		originalVelocity = velocity;
		myTransform = transform.parent.transform;
		
	}
	
	public virtual void OnEnable () {
		
		velocity = originalVelocity;
		player = GameObject.FindWithTag ("Player").transform.position.x;
		// The sign is opposite to the player's side: with a positive inspector value and the
		// player to the right, velocity becomes negative.
		velocity = -Mathf.Sign(player - transform.position.x) * velocity;
		
		collider.enabled = true;
		// Yaw is 90 when moving right and 270 when moving left.
		myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, 180-Mathf.Sign(velocity) * 90, myTransform.eulerAngles.z);
		
	}
	
	public virtual void Start () {
		
		myTransform = transform.parent.transform;
		
	}
	
	public virtual void Update () {
		
		myTransform.position = new Vector3(myTransform.position.x + velocity * Time.deltaTime, myTransform.position.y, myTransform.position.z);
		
		// A 0.2-long probe starts one unit ahead in the travel direction and 0.1 up; any hit on
		// collisionMask reverses the bee.
		ray = new Ray(myTransform.position + new Vector3(1 * Mathf.Sign(velocity),0.1f), new Vector2(velocity,0));
		
		if(Physics.Raycast(ray, out hit, 0.2f, collisionMask)) {
			
			velocity = -velocity;
			myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, 180-Mathf.Sign(velocity) * 90, myTransform.eulerAngles.z);
			
		}
		
	}
	
	public virtual IEnumerator OnTriggerEnter(Collider hit) {
		
		if(hit.gameObject.layer == 9 && velocity != 0) {
			
			// Disabling the collider prevents re-entry during the burst; both shots aim at the
			// position captured here, not where the target later moves.
			collider.enabled = false;
			
			turretAim = hit.gameObject.transform.position;
			atualVelocity = velocity;
			velocity = 0;
			
			yield return new WaitForSeconds(0.5f);
			
			turret.transform.LookAt(turretAim);
        	balaAtual = Instantiate(bala, turret.transform.position, turret.transform.rotation) as GameObject;
			balaAtual.rigidbody.AddForce(turret.transform.forward * 200);
			
			yield return new WaitForSeconds(0.25f);
			
			turret.transform.LookAt(turretAim);
        	balaAtual = Instantiate(bala, turret.transform.position, turret.transform.rotation) as GameObject;
			balaAtual.rigidbody.AddForce(turret.transform.forward * 200);
			
			yield return new WaitForSeconds(0.25f);
			
			velocity = atualVelocity;
			
			yield return new WaitForSeconds(0.5f);
			
			collider.enabled = true;
			
		}
		
	}
	
}
