/*
 * Drives an enemy that repeats a fixed cycle: it turns toward the Player-tagged object, animates a
 * shot by stepping the material's texture offset, and spawns a fireball. It then hops forward
 * under its own gravity until a downward ray finds ground, and landing starts the next shot. Fire,
 * Jump and the airborne branch of Update hand off to each other through the jumping flag and the
 * deltaX and deltaY fields, so the firing and hopping phases alternate.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FireBug : MonoBehaviour {

	[HideInInspector]public bool jumping;
	[HideInInspector]public Ray ray;
	[HideInInspector]public RaycastHit hit;
	public LayerMask collisionMask;
	
	[HideInInspector]public float deltaY;
	[HideInInspector]public float deltaX;
	
	public float velocidade;
	public float alturaPulo;
	
	public GameObject fireBallAtual;
	public GameObject fireBall;
	[HideInInspector]public int i;
	
	public virtual void OnEnable() {
		jumping = false;
		StartCoroutine(Fire());
	}
	public virtual void Update () {
		if(jumping) {
			
			// Gravity of 30 units per second squared; with alturaPulo of 15, for example, the bug
			// rises for 0.5 s before deltaY turns negative.
			deltaY += -30 * Time.deltaTime;
			
			for(i = 0; i<2; i++) {
			
				// Two vertical probes start at x offsets -0.75 and 0.65 (i = 0 and 1) and point
				// along the current vertical velocity.
				ray = new Ray(transform.position + new Vector3(-0.75f + i * 1.4f, 0), new Vector2(0, deltaY));
			
				// The extra checks reduce to deltaY < 0 and distance < 1, so a landing is taken
				// only while falling with ground less than one unit away.
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask) && deltaY != 0 && !(deltaY >= 0) && !(hit.distance >= 1)) {
					// Snapping one unit above the hit point rests the bug on the surface; the move
					// below still runs this frame.
					transform.position = new Vector3(transform.position.x, hit.point.y + 1, transform.position.z);
					
					jumping = false;
					StartCoroutine(Fire());
					break;
				}
				
			} ///i
			
			transform.position = new Vector3(transform.position.x, transform.position.y + deltaY * Time.deltaTime, transform.position.z);
			
			for(i = 0; i<2; i++) {
				
				// Horizontal probes sit at y offsets -0.75 and 0.65; a wall within one unit
				// reverses deltaX so the hop turns back.
				ray = new Ray(transform.position + new Vector3(0, -0.75f + i * 1.4f), new Vector2(deltaX, 0));
			
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask) && !(hit.distance >= 1))
					deltaX = -deltaX;
			
			} ///i
			
			transform.position = new Vector3(transform.position.x + deltaX * Time.deltaTime, transform.position.y, transform.position.z);
			
		} ///jumping
	}
	
	public virtual IEnumerator Jump() {
		
		// Alternates between the 0.2 and 0 frames for 0.4 s before launching.
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.2f,0));
		yield return new WaitForSeconds(0.2f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0));
		yield return new WaitForSeconds(0.2f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.2f,0));
		
		LookPlayer();
		
		deltaX = velocidade;
		
		deltaY = alturaPulo;
		jumping = true;
		
	}
	
	public virtual IEnumerator Fire() {
		
		LookPlayer();
		
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.2f,0));
		yield return new WaitForSeconds(0.13f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.4f,0));
		yield return new WaitForSeconds(0.13f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.6f,0));
		yield return new WaitForSeconds(0.13f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.8f,0));
		
		yield return new WaitForSeconds(0.13f);
		
		fireBallAtual = Instantiate(fireBall, transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
		
		// The fireball is placed at z = -3 and given the same signed speed LookPlayer chose.
		fireBallAtual.transform.position = new Vector3(fireBallAtual.transform.position.x, fireBallAtual.transform.position.y, -3);
		fireBallAtual.GetComponent<Move>().movement.x = velocidade;
		
		yield return new WaitForSeconds(0.2f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.6f,0));
		yield return new WaitForSeconds(0.2f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.4f,0));
		yield return new WaitForSeconds(0.2f);
		
		StartCoroutine(Jump());
		
	}
	
	public virtual void LookPlayer() {
		
		// Defaults to facing left with negative speed; only a player strictly to the right flips
		// both, so an equal x counts as left. With no player, the previous facing is kept.
		if(GameObject.FindWithTag("Player") != null) {
			
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			velocidade = -Mathf.Abs(velocidade);
			
			if(!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x)) {
			
				velocidade = Mathf.Abs(velocidade);
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
				
			}
			
			
		
		} ///Player
		
	}
	
}
