/*
 * Drives an enemy that chases a point to the right of the player, falls under its own gravity,
 * lands on ground found by raycast and jumps over gaps and walls. Update integrates deltaY and the
 * horizontal chase. The AI coroutine sets deltaY to start jumps. CheckVida watches EnemyHit.life
 * and destroys the object after it dies or after it passes limiteX. Setting morto stops the chase
 * and the AI loop, and it turns each landing into an upward bounce.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GigaWheeler : MonoBehaviour {

	[HideInInspector]
	public GameObject balaAtual;
	public float limiteX;
	public GameObject particulas;
	public float vida;
	public GameObject bala;
	public LayerMask collisionMask; 
	public GameObject canhao;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	[HideInInspector]
	public float randomNum;
	[HideInInspector]
	public float i;
	[HideInInspector]
	public bool morto;
	[HideInInspector]
	public float posisaoExtra;
	[HideInInspector]
	public Transform player;
	[HideInInspector]
	public float deltaY;
	[HideInInspector]
	public bool desistiu;
	[HideInInspector]
	public Transform myTransform;
	[HideInInspector]
	public float vidaLimite;
	[HideInInspector]
	public Vector3 finalmovement;

	/// <summary>
	/// posisaoExtra starts at 50 and AI adds 0.3 or 3 to it on each jump.
	/// </summary>
	public GigaWheeler () {
		posisaoExtra = 50;	
	}

	public IEnumerator ClearParent(){
		yield return new WaitForSeconds (0.1f);
        transform.parent = null;
	}
	
	public void Start () {
		myTransform = transform;
		// For example, a life of 100 and vida of 30 give a limit of 70, so the enemy dies once
		// life falls below 70. CheckVida first waits 0.5 seconds, so this value is set before it
		// is read.
		vidaLimite = GetComponent<EnemyHit>().life - vida;
	}
	
	public void Update() {
		// Gravity is 30 units per second squared, and the ray cast just below follows the sign of
		// deltaY.
		deltaY -= 30*Time.deltaTime;
		ray = new Ray (myTransform.position, new Vector2 (0, deltaY));
		if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask)) {
			if (deltaY < 0) {
				// The enemy lands when it is within 2.3 units of the ground. It is snapped to 2.2
				// units above the hit, and deltaY becomes exactly 0, which marks it as grounded
				// for AI and Fire.
				if (myTransform.position.y - hit.point.y < 2.3f) {
					Vector3 pos = myTransform.position;
					pos.y = hit.point.y + 2.2f;
					myTransform.position = pos;
					deltaY = 0;
					if (morto)
						deltaY = 15;
				}
			}
		}
	
		finalmovement.y = deltaY;
		myTransform.position += finalmovement*Time.deltaTime;
		
		if (!morto && !desistiu) {
			Vector3 pos = myTransform.position;
			// The target is 9.5 units right of the player, approached at 14 units per second.
			// player stays null if no Player was found in OnEnable.
			pos.x = Mathf.MoveTowards(myTransform.position.x, player.transform.position.x + 9.5f, 14 * Time.deltaTime);
			myTransform.position = pos;
		}
	}
	
	public void OnEnable () {
		StartCoroutine(AI());
		StartCoroutine(ClearParent());
		StartCoroutine(CheckVida());
		if (GameObject.FindWithTag("Player") != null)
			player = GameObject.FindWithTag("Player").transform;
	}
	
	public IEnumerator CheckVida () {
		while (enabled && !morto) {
			Debug.Log("detectando morte");
			yield return new WaitForSeconds (0.5f);
			// On death the enemy switches to its death effects, sets morto and is destroyed two
			// seconds later.
			if (GetComponent<EnemyHit>().life < vidaLimite) {
				Debug.Log("morri");
				animation.Stop();
				particulas.SetActive(true);
				GetComponent<Rotate>().enabled = true;
				collider.enabled = false;
				GetComponent<SoundCombo>().enabled = true;
				morto = true;
				yield return new WaitForSeconds (2);
				Destroy (gameObject);
			}
			// desistiu stops the chase, and the object is removed one second later.
			if (myTransform.position.x > limiteX && !desistiu) {
				desistiu = true;
				yield return new WaitForSeconds (1);
				Destroy (gameObject);
			}
		}
	}
	
	public IEnumerator AI () {
		while (enabled && !morto) {
			yield return new WaitForSeconds (0.15f);
			// The first ray looks down from 4 units ahead. A drop of more than 7 units counts as a
			// gap and starts a jump of 13 units per second, but only while grounded.
			ray = new Ray (myTransform.position + new Vector3(4, 0, 0), new Vector2 (0, -1));
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask)) {
				if (hit.distance > 7) {
					if (deltaY == 0) {
						deltaY = 13;
						posisaoExtra += 0.3f;
					}
				}
			}
			// The second ray looks right from 1.5 units below the centre. A wall closer than 4
			// units starts the same jump.
			ray = new Ray (myTransform.position + new Vector3(0, -1.5f, 0), new Vector2 (1, 0));
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask)) {
				if (hit.distance < 4) {
					if (deltaY == 0) {
						deltaY = 13;
						posisaoExtra += 3;
					}
				}
			}
		}
	}
	
	public void Fire () {
		// Fire only shoots while the enemy is grounded, and FireUp shoots at any time.
		if (deltaY == 0) {
			balaAtual = (GameObject)Instantiate(bala,canhao.transform.position,Quaternion.Euler(Vector3.zero));
			balaAtual.rigidbody.AddForce(new Vector3(-100,-200,0));
		}
	}
	
	public void FireUp () {
		balaAtual = (GameObject)Instantiate(bala,canhao.transform.position,Quaternion.Euler(Vector3.zero));
		balaAtual.rigidbody.AddForce(new Vector3(0,200,0));
	}
}
