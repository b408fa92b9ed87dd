/*
 * Runs an attack loop and its own fall physics. NextAttack flashes the sprite, faces the player,
 * then runs Fire or Pulo, each of which leads back to NextAttack. Update applies gravity only when
 * cantFall is false, moves by deltaX and deltaY, and uses raycasts against collisionMask to land
 * or stop at walls. The coroutines set deltaX, deltaY and jumping, and Update consumes them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Aranha : MonoBehaviour {
	[HideInInspector]public int i;
	
	public float velocidadeExtraBala;
	
	[HideInInspector]public float aleatorio;
	
	[HideInInspector]public int numeroVoltas;
	
	[HideInInspector]public Ray ray;
	[HideInInspector]public RaycastHit hit;
	public bool cantFall;
	public LayerMask collisionMask;
	[HideInInspector]public bool jumping;

	[HideInInspector]public GameObject balaAtual;
	public GameObject balaComum;

	[HideInInspector]public float deltaX;
	[HideInInspector]public float deltaY;
	
	public bool jumper;

	[HideInInspector]public bool canFire;

	/// <summary>
	/// jumping starts true, so Update's jump branch runs until the first landing, which starts the
	/// loop; with cantFall set, Update does nothing, so the loop starts here instead.
	/// </summary>
	void OnEnable () {
		jumping=true;
		deltaX=0;
		deltaY=0;
		canFire=true;
		if(cantFall)StartCoroutine(NextAttack());
	}
	
	void OnDisable () {
		canFire=false;
		StopAllCoroutines();
	}

	public IEnumerator NextAttack () {
		renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0));
		LookPlayer();
		// Gives an integer from 0 to 9; values 0 to 3 pick Fire, so about 40% fire and 60% jump.
		aleatorio=Random.Range(0,10);
		yield return new WaitForSeconds(0.2f);
		renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f,0));
		yield return new WaitForSeconds(0.2f);
		renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0));
		yield return new WaitForSeconds(0.2f);
		if(aleatorio<4)StartCoroutine(Fire());
		else StartCoroutine(Pulo());
	}
	
	public IEnumerator Fire () {
		if(canFire){
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.25f,0));
			yield return new WaitForSeconds(0.35f);
			// Spawns 0.4 scale units to the facing side and moves opposite localScale.x, so the
			// negative scale set for a player on the right fires right.
			balaAtual = (GameObject)Instantiate(balaComum,transform.position + (Vector3)new Vector2(-transform.localScale.x*0.4f,0), transform.rotation);
			balaAtual.GetComponent<Move>().movement.x=-transform.localScale.x*(3.5f + velocidadeExtraBala);
			yield return new WaitForSeconds(0.35f);
			StartCoroutine(NextAttack());
		}
	}
	
	public void LookPlayer () {
		if(GameObject.FindWithTag("Player")!=null){
			Vector3 escala=transform.localScale;
			escala.x=Mathf.Abs(transform.localScale.x);
			transform.localScale=escala;
			if(GameObject.FindWithTag("Player").transform.position.x>transform.position.x){
				escala=transform.localScale;
				escala.x=-Mathf.Abs(transform.localScale.x);
				transform.localScale=escala;
			}
		}
	}
	
	/// <summary>
	/// Launches with deltaY 6; after 0.2 s gravity leaves about 3, which halves to 1.5, already
	/// negative (about -1.5) by the next check, so only the last step applies, setting about -4.5
	/// to -4.
	/// </summary>
	public IEnumerator Pulo() {
		if(jumper){
			renderer.material.SetTextureOffset("_MainTex",new Vector2(0.75f,0));
			jumping=true;
			deltaY=6;
			deltaX=3*-transform.localScale.x;
			yield return new WaitForSeconds(0.2f);
			if(deltaY>0)deltaY/=2;
			yield return new WaitForSeconds(0.2f);
			if(deltaY>0)deltaY=-2;
			yield return new WaitForSeconds(0.2f);
			if(deltaY<0)deltaY=-4;
		}
		else StartCoroutine(NextAttack());
	}
	
	void Update() {
		//faz com que funcione apenas caso nao esteja caido
		if(cantFall==false){
			Vector3 posicao;
			if(jumping){
				deltaY-=15*Time.deltaTime;
				posicao=transform.position;
				// Horizontal speed is quartered: deltaX 3 moves 0.75 units per second.
				posicao.x+=deltaX*Time.deltaTime/4;
				transform.position=posicao;
				posicao=transform.position;
				posicao.y+=deltaY*Time.deltaTime;
				transform.position=posicao;
				//raycasts de cima e baixo
				for (i = 0; i < 2; i ++) {
					// Rays at x -0.6 and +0.6 follow deltaY's sign; ground within 1.275 while
					// falling snaps the body 1.275 above it, ends the jump, stops Pulo and
					// restarts the loop.
					ray = new Ray (transform.position + (Vector3)new Vector2(-0.6f+i*1.2f,0), new Vector2(0,deltaY));
					if (Physics.Raycast (ray, out hit,Mathf.Infinity,collisionMask)) {
						//atualiza o movimento no eixo Y
						if(deltaY>0 && hit.distance<0.3f) deltaY=-3;
						if(deltaY<0 && hit.distance<1.275f)  {
							deltaY=0;
							posicao=transform.position;
							posicao.y=hit.point.y+1.275f;
							transform.position=posicao;
							deltaX=0;
							jumping=false;
							StopAllCoroutines();
							StartCoroutine(NextAttack());
						}
					}
				}
				//raycasts de lado
				for (i = 0; i < 2; i ++) {
					// -i/2 is integer division, so both rays start at y 0, 0.8 toward the
					// direction of travel; a wall closer than 0.5 zeroes deltaX.
					ray = new Ray (transform.position + (Vector3)new Vector2(Mathf.Sign(deltaX)*0.8f,-i/2), new Vector2(deltaX,0));
					if (Physics.Raycast (ray, out hit,Mathf.Infinity,collisionMask)) {
						if(hit.distance<0.5f)  {
							deltaX=0;
						}
					}
				}
			}
			//movimento pras costas
			else{
				deltaY-=15*Time.deltaTime;
				
				//raycasts de cima e baixo
				for (i = 0; i < 2; i ++) {
					ray = new Ray (transform.position + (Vector3)new Vector2(-0.7f+i*1.4f,0), new Vector2(0,deltaY));
					if (Physics.Raycast (ray, out hit,Mathf.Infinity,collisionMask)) {
						//atualiza o movimento no eixo Y
						if(deltaY>0 && hit.distance<0.3f) deltaY=-3;
						if(deltaY<0 && hit.distance<1.275f)  {
							deltaY=0;
							posicao=transform.position;
							posicao.y=hit.point.y+1.26f;
							transform.position=posicao;
						}
					}
				}
				posicao=transform.position;
				posicao.y+=deltaY*Time.deltaTime;
				transform.position=posicao;
			}
		}
	}
}
