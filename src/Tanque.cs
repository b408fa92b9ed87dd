/*
 * Drives a tank enemy that alternates between walking and bursts of fire. NextAttack turns it
 * toward the player, then uses the i3 counter to pick the next routine; Fire and Walk each call
 * NextAttack when done, so the cycle keeps going. Walking stays inside world bounds set in Awake
 * and only steps where the way ahead is clear and has ground.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Tanque : MonoBehaviour {
	public float minPos;
	public float maxPos;
	[HideInInspector]
	public GameObject balaAtual;
	public GameObject bala;
	[HideInInspector]
	public Transform armaAtual;
	public Transform arma1;
	public Transform arma2;
	public Transform arma3;
	public GameObject sprite1;
	public GameObject sprite2;
	public GameObject sprite3;
	public GameObject sprite;
	[HideInInspector]
	public float i;
	[HideInInspector]
	public float i2;
	[HideInInspector]
	public float i3;
	[HideInInspector]
	public float randomNum;
	[HideInInspector]
	public float deltaX;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public LayerMask collisionMask;

	public void Awake () {
		i3 = 0;
		// Turns the inspector distances into world limits: at x 10 with minPos 3 and maxPos 4 the
		// range becomes 7 to 14.
		minPos = transform.position.x - minPos;
		maxPos = transform.position.x + maxPos;
	}

	public void OnEnable () {
		NextAttack();
		sprite1.SetActive(false);
		sprite2.SetActive(false);
		sprite3.SetActive(false);
	}

	public IEnumerator Fire () {
		for(i = 0; i < 5; i ++) {
			// Integer range, so 1 to 3; it picks which barrel flashes three times and then shoots.
			randomNum = Random.Range(1, 4);
			sprite1.SetActive(false);
			sprite2.SetActive(false);
			sprite3.SetActive(false);
			i2 = 0;
			yield return new WaitForSeconds(0.2f);
			for(; i2 < 3; i2 ++) {
				if(randomNum == 1)
					sprite1.SetActive(true);
				else if(randomNum == 2)
					sprite2.SetActive(true);
				else if(randomNum == 3)
					sprite3.SetActive(true);
				yield return new WaitForSeconds(0.1f);
				if(randomNum == 1)
					sprite1.SetActive(false);
				else if(randomNum == 2)
					sprite2.SetActive(false);
				else if(randomNum == 3)
					sprite3.SetActive(false);
				yield return new WaitForSeconds(0.1f);
			}
			if(randomNum == 1)
				armaAtual = arma1;
			else if(randomNum == 2)
				armaAtual = arma2;
			else if(randomNum == 3)
				armaAtual = arma3;
			balaAtual = (GameObject) Instantiate(bala, armaAtual.position, Quaternion.Euler(Vector3.zero));
			// Scale x is negative when the player is to the right, so the bullet flies toward the
			// side the tank faces, at speed 10.
			balaAtual.GetComponent<Move>().movement.x = -transform.localScale.x * 10;
			yield return new WaitForSeconds(0.1f);
		}
		NextAttack();
	}

	/// <summary>
	/// The body has no yield, so calling it runs at once.
	/// </summary>
	public IEnumerable NextAttack () {
		if(GameObject.FindWithTag("Player") != null) {
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			if(GameObject.FindWithTag("Player").transform.position.x > transform.position.x)
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
		}
		// Awake starts i3 at 0, so the first call walks. After a walk i3 is reset to -2 or -1,
		// which gives two or one bursts of fire before the next walk.
		i3 ++;
		if(i3 < 1)
			StartCoroutine(Fire());
		else {
			StartCoroutine(Walk());
			i3 = Random.Range(-2, 0);
		}
		return null;
	}

	public IEnumerator Walk () {
		// A negative scale gives +0.15 per step toward the player, unless a bound reverses the
		// direction.
		deltaX = Mathf.Sign(transform.localScale.x) * -0.15f;
		if(transform.position.x > maxPos)
			deltaX = -Mathf.Abs(deltaX);
		if(transform.position.x < minPos)
			deltaX = Mathf.Abs(deltaX);
		randomNum = Random.Range(1, 3);
		for(i = 0; i < randomNum; i ++) {
			sprite.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			for(i2 = 1; i2 < 7; i2 ++) {
				Debug.Log("oi");
				yield return new WaitForSeconds(0.15f);
				ray = new Ray(transform.position + new Vector3(0, -1), new Vector2(deltaX, 0));
				Debug.DrawRay(ray.origin, ray.direction);
				// Steps only if nothing blocks 2 units ahead at foot height and a downward ray
				// from 2 units ahead finds ground.
				if(!Physics.Raycast(ray, out hit, 2, collisionMask)) {
					ray = new Ray(transform.position + new Vector3(2 * Mathf.Sign(deltaX), -1), new Vector2(0, -1));
					Debug.DrawRay(ray.origin, ray.direction);
					if(Physics.Raycast(ray, out hit, 2, collisionMask)) {
						transform.position = transform.position + new Vector3(deltaX, 0);
					}
				}
				sprite.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0.5f * (i2 % 2), 0));
			}
			sprite.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0));
		}
		yield return new WaitForSeconds(0.15f);
		NextAttack();
	}
}
