/*
 * Runs a boss fight as a set of coroutines that share the flags moving and jumping and the
 * direction deltaX, while Update does the per-frame motion those flags ask for. Start either does
 * a SmallWalk before setting the static firstAttack, or goes straight to NextAttack, which may
 * spin the weapon and then picks SmallWalk, Jump or FastWalk at random. voltas is checked against
 * limiteVoltas in RestorePos and Jump to decide when NextAttack runs again, and voltas2 counts
 * wall bounces during a FastWalk run. Most coroutines end early once the animation clip compares
 * equal to "FireBossFalling".
 */
using UnityEngine;
using Boo.Lang.Runtime;
using System.Collections;

[System.Serializable]
public class FireBoss : MonoBehaviour {
	[System.NonSerialized]
	public static bool firstAttack;
	/// <summary>
	/// Local positions captured in Start and written back by RestorePos.
	/// </summary>
	public Vector3 cintura;
	public Vector3 perna1;
	public Vector3 perna2;
	[HideInInspector]
	public float randomValue;
	[HideInInspector]
	public bool jumping;
	[HideInInspector]
	public bool moving;
	public bool armaPraBaixo;
	public bool armaDestroyed;
	public bool dead;
	[HideInInspector]
	public GameObject cabecaAtual;
	public GameObject cabecaFall;
	public GameObject explosionObj;
	public GameObject explosaoLados;
	public GameObject fogoEfeito;
	public GameObject parentObj;
	public GameObject cinturaobj;
	public GameObject perna1obj;
	public GameObject perna2obj;
	public GameObject armaObj;
	public GameObject armaSpin;
	public GameObject bracoDireito;
	/// <summary>
	/// Passes counted by RestorePos and jumps counted by Jump; RestorePos starts NextAttack once
	/// this exceeds limiteVoltas while not moving.
	/// </summary>
	public int voltas;
	public int limiteVoltas;
	/// <summary>
	/// Direction reversals made by Update during a run.
	/// </summary>
	public int voltas2;
	[HideInInspector]
	public float deltaX;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public LayerMask collisionMask;
	public LayerMask plataformaMask;
	
	public virtual IEnumerator Start() {
		// The height is recorded only while yPos is still zero, so the first stored value is kept.
		if(joinBody.yPos == 0) {
			joinBody.yPos = transform.position.y;
		}
		Debug.Log(joinBody.yPos);
		deltaX = -1;
		perna1 = perna1obj.transform.localPosition;
		perna2 = perna2obj.transform.localPosition;
		cintura = cinturaobj.transform.localPosition;
		parentObj = transform.parent.gameObject;
		if(!firstAttack) {
			StartCoroutine_Auto(SmallWalk());
			yield return new WaitForSeconds(1);
			firstAttack = true;
		} else {
			StartCoroutine_Auto(NextAttack());
		}
	}
	
	/// <summary>
	/// After 0.05 s, moves the root to cinturaobj's world position with z fixed at 2 and resets the
	/// three parts, then either loops the animation or starts a new attack.
	/// </summary>
	public virtual IEnumerator RestorePos() {
		yield return new WaitForSeconds(0.05f);
		transform.position = cinturaobj.transform.position;
		Vector3 position = transform.position;
		position.z = 2;
		transform.position = position;
		perna1obj.transform.localPosition = perna1;
		perna2obj.transform.localPosition = perna2;
		cinturaobj.transform.localPosition = cintura;
		ray = new Ray(transform.position, new Vector2(deltaX, 0));
		// The limit 4 + deltaX * 2 is 2 when facing left and 6 when facing right. Setting voltas
		// to 100 exceeds every limit chosen by Random.Range, the largest of which is 5.
		if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask) && !(hit.distance >= 4 + deltaX * 2)) {
			voltas = 100;
		}
		if(voltas > limiteVoltas && !moving) {
			StartCoroutine_Auto(NextAttack());
		} else {
			animation.Play();
		}
		voltas++;
	}
	
	/// <summary>
	/// Sets 1 only when the player is strictly to the right; an equal x or a missing player leaves
	/// -1.
	/// </summary>
	public virtual void FindPlayer() {
		deltaX = -1;
		if(GameObject.FindWithTag("Player") != null) {
			if(!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))  {
				deltaX = 1;
			}
		}
	}
	
	public virtual IEnumerator NextAttack() {
		randomValue = Random.value;
		// If randomValue is above 0.5 (about half the time) and the player is not named
		// "RoboMontaria", the weapon spins as well.
		if(!(randomValue <= 0.5f) && (GameObject.FindWithTag("Player") != null) && (GameObject.FindWithTag("Player").name != "RoboMontaria"))  {
			StartCoroutine_Auto(RotateWeapon());
		}
		if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling") || dead) {
			yield break;
		}
		yield return new WaitForSeconds(0.5f);
		if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling") || dead) {
			yield break;
		}
		// Detaching, moving parentObj to the boss and reattaching moves the parent while keeping
		// the boss's world position.
		transform.parent = null;
		parentObj.transform.position = transform.position;
		transform.parent = parentObj.transform;
		jumping = false;
		moving = false;
		voltas = 0;
		voltas2 = 0;
		// The integer overload returns 0 to 4: 0 starts SmallWalk (1 in 5), 1–2 start Jump and 3–4
		// start FastWalk (2 in 5 each).
		randomValue = Random.Range(0, 5);
		if(randomValue == 0) {
			StartCoroutine_Auto(SmallWalk());
		}
		if(randomValue == 1 || randomValue == 2) {
			StartCoroutine_Auto(Jump());
		}
		if(randomValue == 3 || randomValue == 4) {
			StartCoroutine_Auto(FastWalk());
		}
	}
	
	public virtual IEnumerator SmallWalk() {
		((FireBossGun)parentObj.GetComponent(typeof(FireBossGun))).throwFire = true;
		fogoEfeito.SetActive(true);
		if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling")) {
			yield break;
		}
		yield return new WaitForSeconds(0.3f);
		if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling")) {
			yield break;
		}
		deltaX = -1;
		ray = new Ray(transform.position, new Vector2(deltaX, 0));
		// Looks left: a wall closer than 6 units switches to FastWalk. Otherwise the limit is set
		// to 2 or 3 and "Perna D-E" plays.
		if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask))  {
			if(!(hit.distance >= 6))  {
				StartCoroutine_Auto(FastWalk());
			} else {
				limiteVoltas = Random.Range(2, 4);
				if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling")) {
					yield break;
				}
				if(!RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling")) {
					animation.clip = animation.GetClip("Perna D-E");
					animation.Play();
				}
			}
		}
	}
	
	public virtual IEnumerator FastWalk() {
		if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling")) {
			yield break;
		}
		((FireBossGun)parentObj.GetComponent(typeof(FireBossGun))).throwFire = true;
		fogoEfeito.SetActive(true);
		// A negative y scale on armaObj (flipped by RotateWeapon) turns the fire off again, unless
		// the weapon is destroyed.
		if(!armaDestroyed)  {
			if(Mathf.Sign(armaObj.transform.localScale.y) == -1) {
				((FireBossGun)parentObj.GetComponent(typeof(FireBossGun))).throwFire = false;
				fogoEfeito.SetActive(false);
			}
		}
		FindPlayer();
		if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling")) {
			yield break;
		}
		// For the first second moving is still false and voltas was reset to 0, so a limit of 100
		// keeps RestorePos from starting NextAttack during the wind-up.
		limiteVoltas = 100;
		animation.clip = animation.GetClip("PernaRush");
		animation.Play();
		yield return new WaitForSeconds(1);
		if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling")) {
			yield break;
		}
		voltas2 = 0;
		// This now limits bounces: with 4, StopMoving starts on the fifth reversal.
		limiteVoltas = Random.Range(4, 6);
		moving = true;
	}
	
	public virtual void Update() {
		if(!dead) {
			if(moving) {
				ray = new Ray(transform.position, new Vector2(deltaX, 0));
				// While running at 7 units/s, a wall within 2 units reverses the direction.
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask) && !(hit.distance >= 2)) {
					deltaX = -deltaX;
					voltas2++;
					if(voltas2 > limiteVoltas) {
						StartCoroutine_Auto(StopMoving());
					}
				}
				Vector3 position = transform.position;
				position.x += deltaX * 7 * Time.deltaTime;
				transform.position = position;
			}
			if(jumping) {
				// During a jump the parent drifts at 3 units/s. A platform within 1.5 units sets
				// deltaX to 0, which stops the drift until FindPlayer runs again.
				Vector3 parentPosition = transform.parent.position;
				parentPosition.x += deltaX * 3 * Time.deltaTime;
				transform.parent.position = parentPosition;
				ray = new Ray(transform.position, new Vector2(deltaX, 0));
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, plataformaMask))  {
					Debug.Log(hit.distance);
					if(!(hit.distance >= 1.5f)) {
						deltaX = 0;
					}
				}
			}
		}
	}
	
	public virtual IEnumerator StopMoving() {
		// The 0.7 s delay lets the run continue before moving is cleared.
		yield return new WaitForSeconds(0.7f);
		if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling")) {
			yield break;
		}
		moving = false;
	}
	
	public virtual IEnumerator Jump() {
		((FireBossGun)parentObj.GetComponent(typeof(FireBossGun))).throwFire = false;
		fogoEfeito.SetActive(false);
		voltas = 0;
		// Makes 1 or 2 jumps. Each one faces the player, stays airborne 1.4 s, then shakes the
		// camera and spawns explosaoLados 2.6 units lower.
		limiteVoltas = Random.Range(1, 3);
		while (voltas < limiteVoltas && !dead) {
			if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling") || dead) {
				break;
			}
			moving = false;
			FindPlayer();
			jumping = true;
			if(!dead) {
				if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling")) {
					break;
				}
				animation.clip = animation.GetClip("JumpAnim");
				animation.Play();
			}
			yield return new WaitForSeconds(1.4f);
			jumping = false;
			NewCameraMovement.shake = true;
			Instantiate(explosaoLados, transform.position + (Vector3)new Vector2(0, -2.6f), transform.rotation);
			yield return new WaitForSeconds(0.7f);
			if(RuntimeServices.EqualityOperator(animation.clip, "FireBossFalling")) {
				break;
			}
			voltas++;
		}
		// Reached after every loop exit, including the breaks, so the cycle continues.
		StartCoroutine_Auto(NextAttack());
	}
	
	public virtual IEnumerator RotateWeapon() {
		if(dead || armaDestroyed)  {
			yield break;
		}
		// Shows armaSpin for 0.3 s with the arm texture shifted a third. Each completed call then
		// flips armaObj's y scale, and FastWalk reads that sign.
		bracoDireito.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.33333f, 0));
		armaObj.SetActive(false);
		armaSpin.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		if(!armaDestroyed) {
			bracoDireito.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			armaObj.SetActive(true);
			Vector3 localScale = armaObj.transform.localScale;
			localScale.y = -localScale.y;
			armaObj.transform.localScale = localScale;
		}
		armaSpin.SetActive(false);
	}
	
	public virtual void CabecaFall() {
		// Spawns the falling piece 1.74 units lower at z 2 and destroys this boss.
		cabecaAtual = (GameObject)Instantiate(cabecaFall, transform.position, transform.rotation);
		cabecaAtual.transform.position = cabecaAtual.transform.position + (Vector3)new Vector2(0, -1.74f);
		Vector3 position = cabecaAtual.transform.position;
		position.z = 2;
		cabecaAtual.transform.position = position;
		Destroy(gameObject);
	}
	
	public virtual void ExplosionObj() {
		// Spawns explosionObj unrotated at the scene object named "ExplosionObj".
		Instantiate(explosionObj, GameObject.Find("ExplosionObj").transform.position, Quaternion.Euler(Vector3.zero));
	}
}
