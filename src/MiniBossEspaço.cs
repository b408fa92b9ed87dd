/*
 * Runs a boss that loops through three movement modes and an attack. Update moves it in whichever
 * of sides, fall or move is on, bouncing off collisionMask hits and counting bounces against
 * limiteDeVoltas. When a mode ends it turns itself off and starts Fire, which always ends in
 * NextMove choosing the next mode. Start turns on the first mode after 6 seconds.
 */
using UnityEngine;
using System.Collections;

public class MiniBossEspaço : MonoBehaviour {

	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public GameObject explosion;
	public GameObject saida;
	public GameObject tiroAtual;
	public GameObject tiro;
		
	[HideInInspector]
	public Vector2 offset;
	[HideInInspector]
	public float offsetX;
	[HideInInspector]
	public int i;
	
	public bool fall;
	
	public bool sides;
	[HideInInspector]
	public int numeroDeVoltas;
	[HideInInspector]
	public int limiteDeVoltas;
	
	public bool move;
	
	public LayerMask collisionMask;
	public LayerMask playerMask;
	public float deltaX;
	public float deltaY;

	
	IEnumerator Start () {
		yield return new WaitForSeconds(6);
		move = true;
		offsetX = 0.125f;
		// Random.Range with ints excludes the upper bound, so the first diagonal phase needs 3 to
		// 5 vertical bounces before it ends.
		limiteDeVoltas = Random.Range(3,6);
	}
		
		void Update () {
		if(sides){
			Vector3 posicao = transform.position;
			posicao.x = transform.position.x + deltaX * Time.deltaTime;
			transform.position = posicao;
			
			ray = new Ray(transform.position,new Vector2(deltaX,0));
			
			// A wall counts only when closer than 1.15 units along the travel direction; every
			// such hit is a turn, so with the limit of 2 from NextMove the mode ends on the third
			// hit.
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask.value) && hit.distance < 1.15f){
				numeroDeVoltas++;
				
				deltaX = -deltaX;
			
				if(numeroDeVoltas > limiteDeVoltas){
					sides = false;
					StartCoroutine(Fire());
				}
			}
		}
		if(fall){
			Vector3 posicao = transform.position;
			// Falls at twice deltaY. The first hit ends the mode, and deltaY is flipped before
			// Fire, so the y scale set there takes the sign pointing away from the surface just
			// hit.
			posicao.y = transform.position.y + deltaY * 2 * Time.deltaTime;
			transform.position = posicao;
			
			ray = new Ray(transform.position,new Vector2(0,deltaY));
			
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask.value) && hit.distance < 1.35f){
				deltaY = -deltaY;
			
				fall = false;
				StartCoroutine(Fire());	
			}
		}
		
		if(move){
			Vector3 posicao = transform.position;
			posicao.x = transform.position.x + deltaX * Time.deltaTime;
			transform.position = posicao;
			
			ray = new Ray(transform.position,new Vector2(deltaX,0));
			
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask.value) && hit.distance < 1.35f){
				deltaX = -deltaX;
			}
			
			posicao = transform.position;
			posicao.y = transform.position.y + deltaY * Time.deltaTime;
			transform.position = posicao;
			
			ray = new Ray(transform.position,new Vector2(0,deltaY));
			
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask.value) && hit.distance < 1.35f){
				deltaY = -deltaY;
				// Only vertical bounces advance the count; horizontal ones just reverse direction.
				numeroDeVoltas++;
				if(numeroDeVoltas > limiteDeVoltas){
					move = false;
					StartCoroutine(Fire());
				}
			}
				
		}
	}
	
	IEnumerator Fire () {
		// A roll of 0 to 5 (six in ten) runs the full attack; otherwise it waits 0.4 seconds and
		// moves on. i is then reused as the loop counter.
		i = Random.Range(0,10);
		Debug.Log(i);
		
		if(i < 6){
			Vector3 escala = transform.localScale;
			
			// Negative deltaY gives a y scale of -2.5, flipping the sprite; the shot direction
			// below is read from this sign.
			escala.y = Mathf.Sign(deltaY) * 2.5f;
			
			transform.localScale = escala;
			
			((AnimatedTiles)this.GetComponent(typeof(AnimatedTiles))).enabled = false;
		
			offset.x = 0.5f;
			
			for(i = 0; i < 3;i++){
				yield return new WaitForSeconds(0.2f);
				
				// Three steps of offsetX take the texture offset from 0.5 to 0.875; the four steps
				// back end at 0.375.
				offset.x = offset.x + offsetX;
				
				renderer.material.SetTextureOffset("_MainTex",offset);
			}
			
			
			gameObject.layer = 15;
			yield return new WaitForSeconds(0.5f);
			
			// numeroDeVoltas is reused as the shot count, 3 to 6 shots one second apart; NextMove
			// sets it back to zero.
			numeroDeVoltas = Random.Range(3,7);
			
			for(i=0; i < numeroDeVoltas ;i++){
				tiroAtual = Instantiate(tiro, transform.position,transform.rotation) as GameObject;
				((Move)GameObject.Find("ThunderCima").GetComponent(typeof(Move))).movement.y = Mathf.Sign(transform.localScale.y) * 15;
				
				Vector3 posicaoTiro = tiroAtual.transform.position;
				posicaoTiro.z = 1;
				tiroAtual.transform.position = posicaoTiro;
				
				yield return new WaitForSeconds(1);
			}
			
			gameObject.layer = 16;	
			
			for(i = 0; i < 4;i++){
				offset.x = offset.x - offsetX;
				
				renderer.material.SetTextureOffset("_MainTex",offset);
				
			yield return new WaitForSeconds(0.2f);
			}
			
			
			Vector3 escalaNormal = transform.localScale;
			
			escalaNormal.y = 2.5f;
			
			transform.localScale = escalaNormal;
			
			yield return new WaitForSeconds(0.5f);
			
			((AnimatedTiles)this.GetComponent(typeof(AnimatedTiles))).enabled = true;
			
			yield return new WaitForSeconds(1);
			
			NextMove();
		}
		else{
			yield return new WaitForSeconds(0.4f);
			NextMove();
		}

	}
	
	public virtual void NextMove () {
			numeroDeVoltas = 0;
			limiteDeVoltas = Random.Range(3,6);

			i = Random.Range(0,3);
			
			if(i == 0){
				
				ray = new Ray(transform.position + (Vector3)new Vector2(20,0), new Vector2(-1,0));
				
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, playerMask.value)){
					sides = true;
					limiteDeVoltas = 2;
				}
				else{
					// The failed roll becomes 1 or 2, and since the checks below are separate ifs,
					// that new value picks a mode in this same call.
					i = Random.Range(1,3);
				}
			}
				
			if(i == 1){
				
				move = true;
				
				// The move limit becomes 3 to 5 plus 2 to 3, so 5 to 8 bounces.
				limiteDeVoltas += Random.Range(2,4);
			}
			
			if(i == 2){
				fall = true;
			}
	}
	
	public virtual void OnDisable () {
			Instantiate(explosion, transform.position,transform.rotation);
				Destroy(saida);
	}
}
