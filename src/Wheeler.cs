/*
 * Runs a walking enemy that patrols along the ground, turns at walls, at ledges or when the player
 * is behind it, and throws a WheelerBomb after each turn. Update moves it while running is true.
 * RunAnim, Fire and Turn take turns animating the shared texture offset, and each one restarts the
 * next. OnEnable faces the player through CheckDir and starts the walk cycle, the first throw, and
 * a search for the Player tag every 0.5 s.
 */
using UnityEngine; using System.Collections;  [System.Serializable]
public class Wheeler : MonoBehaviour {

	public Transform player;

	public float sinal;
	public float velocidade;
	public LayerMask collisionMask;

	public GameObject wheelerBomb;

	[HideInInspector]
	public GameObject wheelerBombAtual;

	[HideInInspector]
	public bool running = false, runanim = false;
	[HideInInspector]
	public Vector2 offset = new Vector2(0.0f, 0.0f);
	[HideInInspector]
	public float offsetX;
	[HideInInspector]
	public float i;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;

	void OnDisable(){
		running = false;
		runanim = false;
	}

	void OnEnable(){
		renderer.material.SetTextureOffset ("_MainTex", Vector2.zero);
		running = true;
		runanim = true;

		CheckDir();
		StartCoroutine(RunAnim ());
		StartCoroutine(StartFire ());
		StartCoroutine(CheckPlayer ());
	}

	IEnumerator CheckPlayer() {	
		
		while(true) {
			if(GameObject.FindWithTag("Player") != null)
				player = GameObject.FindWithTag("Player").transform;

			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Waits through 0.4 s of walking, then stops and throws. This runs on enable and after every
	/// turn.
	/// </summary>
	IEnumerator StartFire() {

		yield return new WaitForSeconds(0.4f);

		running = false;
		StartCoroutine(Fire ());
	}

	IEnumerator Fire() { //FIRE

		offsetX = Mathf.Abs (offsetX);
		
		offset.x = 0;
		// With offsetX at 0.14285, the frames go to 2 and then 3 × offsetX. The bomb spawns, and
		// two steps bring the offset back to 1 × offsetX before the walk restarts from 0.
		offset.x = offset.x + offsetX;

		for(i=0; i < 2; i++) {
			
			offset.x = offset.x + offsetX;
			
			renderer.material.SetTextureOffset ("_MainTex", offset);
			yield return new WaitForSeconds (.2f);

		}

		yield return new WaitForSeconds(0.2f);

		wheelerBombAtual = (GameObject)Instantiate(wheelerBomb, transform.position, transform.rotation);
		// Mirrors the bomb to the walking direction, so sinal 1 gives an x scale of -1.
		wheelerBombAtual.transform.localScale = new Vector3(-sinal,wheelerBombAtual.transform.localScale.y,wheelerBombAtual.transform.localScale.z);

		yield return new WaitForSeconds(0.8f);

		for(i=0; i < 2; i++) {
			
			offset.x = offset.x - offsetX;
			
			renderer.material.SetTextureOffset ("_MainTex", offset);
			yield return new WaitForSeconds (.2f);

		}

		offset.x = 0;
		running = true;
		runanim = true;
		StartCoroutine(RunAnim());

	}

	void Update () { //MOVE

		if(running){
			transform.position = new Vector3 (transform.position.x + (sinal * velocidade * Time.deltaTime), transform.position.y, transform.position.z);

			// A forward ray starts 0.4 below the pivot. A hit closer than 1.3 stops the enemy and
			// turns it, and otherwise speed goes back to 5.
			ray = new Ray(transform.position + (Vector3)new Vector2(0f,-0.4f), new Vector2(sinal, 0f));

			if (Physics.Raycast(ray, out hit, 5, collisionMask) && hit.distance < 1.3f){
				velocidade = 0;
				if(runanim)
					StartCoroutine(Turn ());
			} else velocidade = 5;

			// A downward ray starts 1.3 ahead. No ground within 1.6 counts as a ledge, so the
			// enemy stops and turns.
			ray = new Ray (transform.position + (Vector3)new Vector2 (sinal * 1.3f, 0f), new Vector2 (0f, -1));

			Debug.DrawRay (ray.origin, ray.direction);
			
			if (!Physics.Raycast(ray, out hit, 1.6f, collisionMask)){
				velocidade = 0;
				if(runanim)
					StartCoroutine(Turn ());
			}

			// Turn clears runanim before its first yield, so only one of these checks can start a
			// turn in a given frame.
			if(sinal > 0 && runanim)
			if(player.position.x < transform.position.x)
				StartCoroutine(Turn ());

			if(sinal < 0 && runanim)
			if(player.position.x > transform.position.x)
				StartCoroutine(Turn ());

		}


	}

	IEnumerator Turn() { //TURN

		// running stays true during the turn, so Update keeps moving at whatever speed the rays
		// last set.
		runanim = false;

		offsetX = Mathf.Abs (offsetX);

		// The turn frames are 4, 5 and 6 × offsetX, which with 0.14285 gives 0.571, 0.714 and
		// 0.857.
		offset.x = 4 * offsetX;
		renderer.material.SetTextureOffset ("_MainTex", offset);

		for(i=0; i < 2; i++) {

			yield return new WaitForSeconds (.2f);
			
			offset.x = offset.x + offsetX;
			renderer.material.SetTextureOffset ("_MainTex", offset);

		}

		yield return new WaitForSeconds(.2f);

		// Flips the direction and mirrors the sprite together. A positive x scale means facing
		// left.
		sinal = -sinal;
		transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);

		offset.x = 0;
		renderer.material.SetTextureOffset ("_MainTex", offset);

		running = true;
		runanim = true;

		StartCoroutine(RunAnim ());
		StartCoroutine(StartFire ());

	}

	public void CheckDir() {

		if(GameObject.FindWithTag("Player") != null)
			player = GameObject.FindWithTag("Player").transform;

		// Faces left, with sinal -1 and x scale 3, unless a player is found to the right.
		sinal = -1;
		
		transform.localScale = new Vector3(3, transform.localScale.y, transform.localScale.z);
		
		if(player != null)
		if(player.position.x > transform.position.x){
			sinal = 1;
			transform.localScale = new Vector3(-3, transform.localScale.y, transform.localScale.z);
		}
	}

	IEnumerator RunAnim() {

		// Alternates the offset between 0.14285 and 0 every 0.1 s until Fire or Turn clears a
		// flag.
		offsetX = .14285f;

		offset.x = 0;
		while(running && runanim){
			
			offset.x = offset.x + offsetX;
			
			offsetX = -offsetX;
			
			yield return new WaitForSeconds(.1f);
			
			renderer.material.SetTextureOffset ("_MainTex", offset);
			
		}

	}

}
