/*
 * Drives a walking boss enemy that snaps itself onto the floor at start, steps toward the player
 * and fires from one or two cannons. Andou moves one step and picks the next walking direction.
 * Stopped halts the walk, starts CannonFire and one second later starts Andou again. On the red
 * variant, CannonFire can also launch UpperCannonFire. The firing and firing2 flags keep each
 * cannon from starting a second volley while one is running, and Update slides the main cannon
 * only while CannonFire holds move true.
 */
using UnityEngine;
using System.Collections;

public class MegaSpider : MonoBehaviour {

	public bool RedMegaSpider;
	public bool dontShakeCamera;
	public GameObject cannon1;
	public GameObject cannon1flash;
	public GameObject upCannonFlash;
	public GameObject body;
	public GameObject perna1;
	public GameObject perna2;
	public GameObject bomba;
	[HideInInspector]
	public GameObject balaAtual;
	public GameObject balaComum;
	[HideInInspector]
	public float deltaX, balaDir, i, i2;
	[HideInInspector]
	public bool firing, firing2;
	[HideInInspector]
	public int randomNum, randomNum2;
	public int gravidade;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public LayerMask collisionMask;
	[HideInInspector]
	public float cannonDestinedPos;
	[HideInInspector]
	public bool move;
	
	// Use this for initialization
	public virtual void  Start (){
		// Casts along the gravity axis, so with gravidade -1 it looks straight down and the spider
		// is placed 4.65 units above the hit point; a larger gravidade scales that offset too.
		ray = new Ray (transform.position, new Vector2(0, gravidade));
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)) {
			Vector3 pos = transform.position;
			pos.y = hit.point.y - gravidade * 4.65f;
			transform.position = pos;
		}
	}
	
	public virtual IEnumerator FireDelay (){
		yield return new WaitForSeconds (0.5f);
		firing = false;
		firing2 = false;
	}

	public virtual void  OnEnable (){
		animation.Stop();
		cannon1flash.renderer.enabled = false;
		upCannonFlash.renderer.enabled = false;
		// Both guns stay locked until FireDelay clears these flags 0.5 seconds after each enable.
		firing = true;
		firing2 = true;
		StartCoroutine (FireDelay ());
		deltaX = -1;
		animation.clip = animation.GetClip ("MegaSpiderWalk");
		// When the player is to the right, the spider uses deltaX 1 with the WalkBack clip;
		// otherwise it keeps deltaX -1 with the Walk clip.
		if (GameObject.FindWithTag("Player") != null)
			if (GameObject.FindWithTag("Player").transform.position.x > transform.position.x) 
		{
			deltaX = 1;
			animation.clip = animation.GetClip ("MegaSpiderWalkBack");
		}
		animation.Play ();
	}
	
	public virtual void  Shake (){
		if (!dontShakeCamera)
			NewCameraMovement.shake = true;
	}
	
	public virtual IEnumerator Andou (){
		Vector3 pos = transform.position;
		pos.x = transform.position.x + deltaX;
		transform.position = pos;
		// Waiting one frame lets the moved position settle before the direction and floor checks
		// below use it.
		yield return null;
		deltaX = -1;
		animation.clip = animation.GetClip ("MegaSpiderWalk");
		if (GameObject.FindWithTag("Player") != null)
			if (GameObject.FindWithTag("Player").transform.position.x > transform.position.x) 
		{
			deltaX = 1;
			animation.clip = animation.GetClip ("MegaSpiderWalkBack");
		}
		// Probes for floor 5 units ahead in the chosen direction; if nothing lies within 5.25
		// units, the choice is inverted so the spider walks away from the player instead.
		ray = new Ray (transform.position + (Vector3)new Vector2(Mathf.Sign(deltaX) * 5, 0), new Vector2(0, gravidade));
		if (!Physics.Raycast(ray, out hit, 5.25f, collisionMask)) {
			deltaX = -1;
			animation.clip = animation.GetClip ("MegaSpiderWalk");
			if (GameObject.FindWithTag("Player") != null)
				if (GameObject.FindWithTag("Player").transform.position.x < transform.position.x) 
			{
				deltaX = 1;
				animation.clip = animation.GetClip ("MegaSpiderWalkBack");
			}
		}
		animation.Play ();
	}

	public virtual IEnumerator Stopped (){
		animation.Stop ();
		StartCoroutine (CannonFire ());
		yield return new WaitForSeconds (1);
		StartCoroutine (Andou());
	}

	public virtual IEnumerator UpperCannonFire (){
		if (!firing2) {
			firing2 = true;
			// Uses its own counter i2 so it can run at the same time as the loop over i in
			// CannonFire.
			for (i2 = 0; i2 < 3; i2 += 1) {
				upCannonFlash.renderer.enabled = true;
				yield return new WaitForSeconds (0.1f);
				upCannonFlash.renderer.enabled = false;
				yield return new WaitForSeconds (0.1f);
			}
			balaDir = -1;
			if (GameObject.FindWithTag("Player") != null)
				if (GameObject.FindWithTag("Player").transform.position.x > transform.position.x) 
			{
				balaDir = 1;
			}
			// Integer bounds give 1 to 3 bombs, spawned 0.25 seconds apart, 2.5 units ahead of and
			// 4.8 units above the cannon.
			randomNum2 = Random.Range (1, 4);
			for (i2 = 0; i2 < randomNum2; i2 += 1) {
				Instantiate (bomba, cannon1.transform.position + (Vector3)new Vector2(2.5f * balaDir, 4.8f), Quaternion.Euler (Vector3.zero));
				yield return new WaitForSeconds (0.25f);
				
			}
			firing2 = false;
			
		}
	}
	
	public virtual IEnumerator CannonFire (){
		if (RedMegaSpider) {
			// Of the ten values, 0 and 1 fire only the upper cannon and skip the main one, 2 and 3
			// fire both cannons, and 4 to 9 fire only the main cannon.
			randomNum = Random.Range (0, 10);
			if (randomNum == 0 || randomNum == 1) {
				StartCoroutine(UpperCannonFire());
				yield break;
			}
			if (randomNum == 2 || randomNum == 3) 
				StartCoroutine(UpperCannonFire());
		}
		if (!firing) {
			firing = true;
			// Random.Range(0, 3) yields 0, 1 or 2, giving target heights of -3, -3.7 or -4.4 for
			// the cannon's local y.
			cannonDestinedPos = -(Random.Range(0, 3) * 0.7f) - 3;
			move = true;
			for (i = 0; i < 3; i += 1) {
				cannon1flash.renderer.enabled = true;
				yield return new WaitForSeconds (0.1f);
				cannon1flash.renderer.enabled = false;
				yield return new WaitForSeconds (0.1f);
			}
			move = false;
			balaDir = -1;
			if (GameObject.FindWithTag("Player") != null)
				if (GameObject.FindWithTag("Player").transform.position.x > transform.position.x)
			{
				balaDir = 1;
			}
			// With integer bounds 2 and 3 this is always 2, so each volley fires two shots.
			randomNum = Random.Range (2, 3);
			for (i = 0; i < randomNum; i += 1) {
				// Each shot appears 2.5 units ahead of the cannon, and its Move component gets a
				// horizontal speed of 15 toward the side the player was on.
				balaAtual = (GameObject)Instantiate (balaComum, cannon1.transform.position + (Vector3)new Vector2(2.5f * balaDir, 0), Quaternion.Euler (Vector3.zero));
				((Move)balaAtual.GetComponent(typeof(Move))).movement.x = balaDir * 15;
				yield return new WaitForSeconds (0.1f);
			}
			firing = false;
		}	
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if (move) {
			Vector3 pos = cannon1.transform.localPosition;
			// At 2 units per second during the 0.6 second flash, the cannon travels at most 1.2
			// units per volley, so it may stop short of cannonDestinedPos.
			pos.y = Mathf.MoveTowards (cannon1.transform.localPosition.y, cannonDestinedPos, 2 * Time.deltaTime);
			cannon1.transform.localPosition = pos;
		}
	}
}
