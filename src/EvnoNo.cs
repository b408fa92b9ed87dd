/*
 * Runs a boss enemy that drops in from above, lands and chains random attacks until a shared
 * counter runs out, then leaps away and deactivates itself. Update integrates deltaX and deltaY
 * with a fixed per-frame step and raycasts along each axis against collisionMask to stop at
 * surfaces. Landing while jumping starts NextAttack, which picks SamuraiStrike, Jump or Combo, and
 * each of these leads back to NextAttack through a strike's end, a landing or a combo's end. The
 * static numeroDeAtaques and ataqueDuplo are shared by every instance; with ataqueDuplo set, the
 * first attack is a Combo and later ones are strikes.
 */
using System.Collections;
using UnityEngine;

public class EvnoNo : MonoBehaviour {
	public GameObject outroVilao;
	public GameObject explosaoLados;
	static public int numeroDeAtaques;
	public GameObject thunderBall;
	[HideInInspector] public GameObject thunderBallAtual;
	
	[HideInInspector] public Transform myTransform;
	[HideInInspector] public int i;
	/// <summary>
	/// A fixed step of one sixtieth of a second, so motion advances per frame rather than per
	/// elapsed time.
	/// </summary>
	[HideInInspector] public float myDeltaTime = 0.01666666f;
	[HideInInspector] public float deltaX;
	[HideInInspector] public float deltaY;
	[HideInInspector] public Vector3 finalMovement;
	[HideInInspector] public Ray ray;
	[HideInInspector] public RaycastHit hit;
	[HideInInspector] public float gravidade;
	[HideInInspector] public int randomNum;
	[HideInInspector] public int previousRandom;
	[HideInInspector] public float destinoY;
	[HideInInspector] public bool forceY;
	public bool jumping;
	public bool comboing;
	public LayerMask collisionMask;
	
	[HideInInspector] public SpriteRenderer spriteCom;
	
	public Sprite[] mySprites;
	static public bool ataqueDuplo;
	
	public AudioClip jumpSound;
	public AudioClip chargeSound;
	public AudioClip attackSound;
	
	void OnEnable(){
		gravidade = -20;
		myTransform = transform;
		spriteCom = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		spriteCom.sprite = mySprites[0];
		// Integer Random.Range excludes its maximum, giving 6 to 9 attacks; being static, each
		// enable resets the count for all instances.
		numeroDeAtaques = Random.Range(6,10);
		// Starts high at local y 12 with jumping set, so the first landing triggers the explosion
		// and NextAttack.
		myTransform.localPosition = new Vector3(myTransform.localPosition.x,12,myTransform.localPosition.z);
		deltaX = 0;
		deltaY = 0;
		jumping = true;
		Debug.Log(ataqueDuplo);
		// Outside the double attack it drops straight above the player's x.
		if(GameObject.FindWithTag("Player") != null && ataqueDuplo == false) {
			myTransform.position = new Vector3(GameObject.FindWithTag("Player").transform.position.x,myTransform.position.y,myTransform.position.z);
		}
		if(GameObject.FindWithTag("Player") != null) {
			myTransform.localScale = new Vector3(Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - myTransform.position.x), myTransform.localScale.y,myTransform.localScale.z);
		}
		// 99 flags NextAttack to open with a Combo.
		if(ataqueDuplo == true) previousRandom = 99;
	}
	
	void Update () {
		// While the game is slowed or paused, nothing moves.
		if(Time.timeScale != 1) return;
		deltaY += gravidade * myDeltaTime;
		ray = new Ray(transform.position, new Vector2(0,deltaY));
		// The cast reaches 1 unit plus this frame's travel, so the body is placed 1 unit from the
		// hit point.
		if(deltaY != 0 && Physics.Raycast(ray, out hit, 1 + Mathf.Abs(deltaY)*myDeltaTime,collisionMask)) {
			myTransform.position = new Vector3(myTransform.position.x,hit.point.y + 1,myTransform.position.z);
			deltaY = 0;
			// jumping is cleared by NextAttack, so these landing effects run once per landing;
			// gravity becomes -60 from here on.
			if(jumping) {
				gravidade = -60;
				spriteCom.sprite = mySprites[0];
				Instantiate (explosaoLados, transform.position, Quaternion.Euler(Vector3.zero));
				NewCameraMovement.shake = true;
				StartCoroutine(NextAttack());
			}
		}
		ray = new Ray(transform.position, new Vector2(deltaX,0));
		// Stops 1 unit short of the wall on the side it came from; Combo waits for this zeroing of
		// deltaX.
		if(deltaX != 0 && Physics.Raycast(ray, out hit, 1 + Mathf.Abs(deltaX)*myDeltaTime,collisionMask)) {
			myTransform.position = new Vector3(hit.point.x + Mathf.Sign(deltaX)*-1,myTransform.position.y,myTransform.position.z);
			deltaX = 0;
		}
		finalMovement.y = deltaY * myDeltaTime;
		finalMovement.x = deltaX * myDeltaTime;
		myTransform.position += finalMovement;
		// Eases local y toward destinoY by 0.2 per frame (12 × one sixtieth) while Combo hovers
		// with gravity off.
		if(forceY) {
			myTransform.localPosition = new Vector3(myTransform.localPosition.x,Mathf.MoveTowards(myTransform.localPosition.y,destinoY,12*myDeltaTime),myTransform.localPosition.z);
		}
	}
	
	IEnumerator Out () {
		spriteCom.sprite = mySprites[0];
		deltaX = 0;
		yield return new WaitForSeconds(0.5f);
		audio.PlayOneShot(jumpSound);
		deltaY = 40;
		spriteCom.sprite = mySprites[4];
		while(deltaY > 0) yield return new WaitForSeconds(0.1f);
		gameObject.SetActive(false);
	}
	
	IEnumerator NextAttack () {
		if(GameObject.FindWithTag("Player") != null) {
			myTransform.localScale = new Vector3(Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - myTransform.position.x),transform.localScale.y,transform.localScale.z);
		}
		comboing = false;
		jumping = false;
		// The 99 flag is consumed here, so the opening Combo happens once.
		if(previousRandom == 99) {
			yield return new WaitForSeconds(1);
			StartCoroutine(Combo());
			previousRandom = 0;
			yield break;
		}
		if(ataqueDuplo == true && outroVilao == null) {
			StartCoroutine(Out());
			yield break;
		}
		// A 6-to-9 start gives that many calls before Out.
		numeroDeAtaques --;
		if(numeroDeAtaques <= 0) {
			StartCoroutine(Out());
			yield break;
		}
		// Outside the double attack a Combo is followed by a forced Jump; the new previousRandom
		// (0 to 3) can force another Jump if it is 2.
		if(previousRandom == 2 && ataqueDuplo == false) {
			StartCoroutine(Jump());
			previousRandom = Random.Range(0,4);
			yield break;
		}
		randomNum = Random.Range(0,3);
		previousRandom = randomNum;
		if(randomNum == 0) StartCoroutine(SamuraiStrike());
		if(randomNum == 1 && ataqueDuplo == false) StartCoroutine(Jump());
		if(randomNum == 2 && ataqueDuplo == false) StartCoroutine(Combo());
		// In the double attack, results 1 and 2 also become strikes.
		if((randomNum == 2 || randomNum == 1) ) if(ataqueDuplo == true) StartCoroutine(SamuraiStrike());
	}
	
	IEnumerator SamuraiStrike () {
		deltaX = 0;
		CheckPlayer();
		spriteCom.sprite = mySprites[0];
		yield return new WaitForSeconds(0.3f);
		audio.PlayOneShot(chargeSound);
		spriteCom.sprite = mySprites[5];
		yield return new WaitForSeconds(0.6f);
		// CheckPlayer turns the dash speed of 30 toward the player and faces that way.
		deltaX = 30;
		CheckPlayer();
		audio.PlayOneShot(attackSound);
		spriteCom.sprite = mySprites[3];
		yield return new WaitForSeconds(0.15f);
		spriteCom.sprite = mySprites[7];
		yield return new WaitForSeconds(0.4f);
		// Inside a Combo the strike does not chain; Combo takes over.
		if(!comboing) {
			deltaX = 0;
			StartCoroutine(NextAttack());
		}
	}
	
	IEnumerator Combo () {
		comboing = true;
		StartCoroutine(SamuraiStrike());
		yield return new WaitForSeconds(1.7f);
		while(deltaX != 0) yield return new WaitForSeconds(0.1f);
		// Turns away from the wall before firing.
		myTransform.localScale = new Vector3(transform.localScale.x * -1,transform.localScale.y,transform.localScale.z);
		
		forceY = true;
		deltaY = 0;
		gravidade = 0;
		i = 0;
		// Five volleys, each 0.6 s: i of 0, 2 and 4 aim at -0.5, i of 1 and 3 at 1.
		while( i < 5) {
			if(i%2 == 0) destinoY = -0.5f;
			if(i%2 == 1) destinoY = 1;
			spriteCom.sprite = mySprites[0];
			yield return new WaitForSeconds(0.1f);
			spriteCom.sprite = mySprites[5];
			yield return new WaitForSeconds(0.1f);
			spriteCom.sprite = mySprites[1];
			yield return new WaitForSeconds(0.1f);
			spriteCom.sprite = mySprites[2];
			yield return new WaitForSeconds(0.1f);
			Fire();
			spriteCom.sprite = mySprites[6];
			yield return new WaitForSeconds(0.2f);
			i ++;
		}
		comboing = false;
		myTransform.localPosition = new Vector3(myTransform.localPosition.x,-0.5f,myTransform.localPosition.z);
		// Restores landing gravity and ends hovering before the next attack.
		gravidade = -60;
		forceY = false;
		StartCoroutine(NextAttack());
	}
	
	public void Fire () {
		// Spawns one unit ahead of the facing side (localScale.x is ±1) and sets its
		// Move.movement.x to ±20.
		thunderBallAtual = (GameObject) Instantiate(thunderBall, transform.position + new Vector3(transform.localScale.x,0,0), Quaternion.Euler(Vector3.zero)) ;
		((Move)thunderBallAtual.GetComponent(typeof(Move))).movement.x = transform.localScale.x * 20;
	}
	
	IEnumerator Jump () {
		deltaX = 0;
		spriteCom.sprite = mySprites[0];
		yield return new WaitForSeconds(0.3f);
		jumping = true;
		audio.PlayOneShot(jumpSound);
		deltaY = 30;
		spriteCom.sprite = mySprites[4];
		// At speed 30 and gravity -60 the flight lasts about 1 s, so a horizontal speed of 1.2 ×
		// distance lands roughly 1.2 times the gap away.
		if(GameObject.FindWithTag("Player") != null) CheckDeltaX(Mathf.Abs(GameObject.FindWithTag("Player").transform.position.x - myTransform.position.x));
	}
	
	public void CheckDeltaX (float distancia) {
		deltaX = distancia *1.2f;
		CheckPlayer();
	}
	
	public void CheckPlayer () {
		// With no player, the move and facing default to negative x; otherwise both point toward
		// the player.
		deltaX = -Mathf.Abs(deltaX);
		myTransform.localScale = new Vector3(Mathf.Sign(deltaX),myTransform.localScale.y,myTransform.localScale.z);
		if(GameObject.FindWithTag("Player") != null) {
			if(GameObject.FindWithTag("Player").transform.position.x > myTransform.position.x) deltaX = Mathf.Abs(deltaX);
			myTransform.localScale = new Vector3(Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - myTransform.position.x), myTransform.localScale.y,myTransform.localScale.z);
		}
	}
}
