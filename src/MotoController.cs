/*
 * Controls the player on the motorbike. Start locks the frame rate to 60, starts SpriteChange
 * every 0.15 seconds, caches the collider size and swaps the camera scripts. Each Update applies
 * gravity with the fixed myDeltaTime step, lands or stops on rays from both collider edges,
 * handles jump and short hop, eases speed toward velocidade plus input, bounces back from
 * obstacles ahead, moves the bike and fires bullets throttled by Delay. The shared
 * PlayerController.stop holds gravity, movement and shooting.
 */
using UnityEngine;
using System.Collections;


//PlayerController da moto (tela vermelha). 

public class MotoController : MonoBehaviour {
	
	public GameObject bala;
	[HideInInspector]
	public GameObject balaAtual;
	
	public float tempoEntreTiros;
	[HideInInspector]
	public float tempoAtual;
	
	[HideInInspector]
	public bool rolling;
	
	[HideInInspector]
	public bool delay;
	
	public GameObject normalSprite;
	public GameObject jumpSprite;
	public GameObject fireSprite;
	
	public float velocidade;
	[HideInInspector]
	public bool flipping; // troca de lado
	[HideInInspector]
	public float deltaX;
	[HideInInspector]
	public float deltaY;
	
	// myDeltaTime determina se a variável vai ter um valor fixo par todos pcs, de acordo com os FPS que rdã ou n
	[System.NonSerialized]
	public static float myDeltaTime = 0.01666666f;
	
	[System.NonSerialized]
	public static float gravidade ;
	
	[HideInInspector]
	public bool stop;
	[HideInInspector]
	public PlayerController playerCon;
	
	public LayerMask collisionMask;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	[HideInInspector]
	public Transform myTransform;
	
	[HideInInspector]
	public float f;
	[HideInInspector]
	public Vector3 finalmovement;
	
	/// <summary>
	/// Collider size, used to place the two vertical rays at its left and right edges.
	/// </summary>
	[HideInInspector]
	public Vector3 s;
	
	public AudioClip jumpSound;
	public AudioClip fallSound;
	[HideInInspector]
	public bool grounded;

	IEnumerator Start () {
		grounded = true;
		
		Application.targetFrameRate = 60; // Previnir problemas de gravidade pegando o valor do deltaTime em valores diferentes
		
		InvokeRepeating("SpriteChange", 0.15f, 0.15f);
		
		myTransform = transform;
		
		s = ((BoxCollider)this.GetComponent(typeof(BoxCollider))).size;
		
		playerCon = (PlayerController)this.GetComponent(typeof(PlayerController));
		
		myTransform = transform;
		
		((NewCameraMovement)GameObject.Find("CameraOrto").GetComponent(typeof(NewCameraMovement))).enabled = false;
		
		((MotoCameraMovement)GameObject.Find("CameraOrto").GetComponent(typeof(MotoCameraMovement))).enabled = true;
		
		PlayerController.stop = false;
		
		yield return new WaitForSeconds(1);
		
		PlayerController.stop = false;
		
		// gravidade is static, so until here it keeps its earlier value, 0 on first load.
		gravidade = 40;
		
		yield return new WaitForSeconds(1);
		
		PlayerController.stop = false;
		
	}
	
	public virtual void  SpriteChange () {
	if(flipping == false){
		// Facing right, the jump sprite shows when the stick leans left past 0.3 or the bike is
		// airborne, and the fire sprite is added when it leans right; the other facing shows only
		// jump or normal.
		if(myTransform.localScale.x == 1){
				fireSprite.SetActive(false);
				jumpSprite.SetActive(false);
				normalSprite.SetActive(false);
				
				if(Input.GetAxis("Horizontal") < -0.3f || deltaY != 0){
					jumpSprite.SetActive(true);
				}
				else{
					normalSprite.SetActive(true);
				}
				if(Input.GetAxis("Horizontal") > 0.3f){
					fireSprite.SetActive(true);
				}
		}
			
			else{
				fireSprite.SetActive(false);
				jumpSprite.SetActive(false);
				normalSprite.SetActive(false);
				
				if(Input.GetAxis("Horizontal") > 0.3f || deltaY != 0){
					jumpSprite.SetActive(true);
				}
				else{
					normalSprite.SetActive(true);
				}
			}
		}
	}
	
	void  Update () {
		
		if(Time.timeScale <= 0.1f){
			return;
		}
		
		stop = PlayerController.stop;
		
		// Se PlayerController.stop true não vai acontecer nada
		
		// Se não estiver paralizado
		if(stop == false){
			if(deltaY != 0){
				// grounded goes false only when a frame starts with vertical speed; after a
				// landing deltaY is 0, so resting frames keep it true and fallSound plays only on
				// a real landing.
				grounded = false;
			}
			
			deltaY -= gravidade * myDeltaTime;
		}
		
		// uso rays dos dois lados para o personagem n passar através das plataformas
		
		f = 0;
		
		if(myDeltaTime > 0.25f){
			deltaY = 0;
		}
		
		while(f < 2 && deltaY != 0){
			
			// f of 0 and 1 puts the ray at the left and right collider edges. Its length covers
			// this frame's travel plus 1.1, about 1.43 at deltaY -20, and the loop stops once
			// deltaY is zeroed.
			ray = new Ray(myTransform.position + (Vector3)new Vector2(-s.x/2 + s.x * f,0), new Vector2(0,deltaY));
			if(Physics.Raycast(ray, out hit, Mathf.Abs(deltaY) * myDeltaTime + 1.1f, collisionMask.value)){
				
				if(deltaY < 0){
					Vector3 posicao = myTransform.position;
					posicao.y = hit.point.y + 1;
					myTransform.position = posicao;
					
					if(grounded == false){
						audio.PlayOneShot(fallSound);
						grounded = true;
					}
					
					deltaY = 0;
				
				}
				
				if(deltaY > 0){
					deltaY = 0;
				}
			}
			f += 1;
		}
		
		if(Input.GetKeyDown(Controles.pular) && deltaY == 0 && flipping == false){
			deltaY = 20;
			audio.PlayOneShot(jumpSound);
		}
		
		if(Input.GetKeyUp(Controles.pular) && Mathf.Sign(gravidade) * deltaY > 0){
			// Releasing jump while still rising cuts the speed, 20 to 4, for a short hop.
			deltaY /= 5;
		}	
		
		
		// Each frame closes 5% (3/60) of the gap to velocidade plus up to 3 either way from the
		// stick.
		deltaX = Mathf.Lerp(deltaX, velocidade + Input.GetAxis("Horizontal")*3, myDeltaTime*3);
		
		if(rolling == true){
			deltaX = 13;
		}
		
		ray = new Ray(myTransform.position + (Vector3)new Vector2(0,-0.5f), new Vector2(deltaX,0));
		
		if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask.value) && hit.distance < 1 && hit.transform.gameObject.name != "Missil"){
			// Anything but Missil within 1 unit reverses and doubles speed, 10 becoming -20 and
			// then clamped to -18, recentres CameraDestinedX and sets forceHit on motoKill.
			deltaX = -deltaX * 2;
			Vector3 posicaoCamera = GameObject.Find("CameraDestinedX").transform.localPosition;
			posicaoCamera.x = 0;
			GameObject.Find("CameraDestinedX").transform.localPosition = posicaoCamera;
			((motoKill)this.GetComponent(typeof(motoKill))).forceHit = true;
		}
		
		if(Mathf.Abs(deltaX) > 18){
			deltaX = 18 * Mathf.Sign(deltaX);
		}
		
		finalmovement.y = deltaY;
		finalmovement.x = deltaX;
		
		if(stop == false){
			myTransform.position = myTransform.position + finalmovement * myDeltaTime;
		}
		
		
		if(Input.GetKey(Controles.atirar) && delay == false && stop == false && Time.timeScale == 1){
			
			if(jumpSprite.active == true){
				// Bullet height jitters within 0.25 of center when the jump sprite shows, and sits
				// 0.4 lower otherwise.
				balaAtual = Instantiate(bala, myTransform.position + (Vector3)new Vector2(0.5f,-0.25f + Random.value/2),Quaternion.Euler(Vector3.zero)) as GameObject;
			}
			
			else{
				balaAtual = Instantiate(bala, myTransform.position + (Vector3)new Vector2(0.5f,-0.4f + (-0.25f + Random.value/2)),Quaternion.Euler(Vector3.zero)) as GameObject;
			}
			
			Vector3 posicaoBala = balaAtual.transform.position;
			posicaoBala.z = -1;
			balaAtual.transform.position = posicaoBala;
			
			// Facing left, the bullet moves 1.5 units behind the bike and is pushed left with 300
			// to 400; facing right it gets 1200 to 1300.
			if(transform.localScale.x == -1){
				posicaoBala = balaAtual.transform.position;
				posicaoBala.x = transform.position.x - 1.5f;
				balaAtual.transform.position = posicaoBala;
				balaAtual.rigidbody.AddForce(new Vector2(1,0) * (-400 + Random.value * 100));
			}
			
			if(transform.localScale.x == 1){	
			balaAtual.rigidbody.AddForce(new Vector2(1,0) * (1200 + Random.value * 100));
			}
			
			StartCoroutine(Delay());
		}
	}
	
	public virtual IEnumerator Delay () {
		// Waits three thirds of tempoEntreTiros, blocking new shots for the whole interval.
		tempoAtual = tempoEntreTiros;
		delay = true;
		yield return new WaitForSeconds (tempoAtual/3);
		yield return new WaitForSeconds (tempoAtual/3);
		yield return new WaitForSeconds (tempoAtual/3);		
			delay = false;
	}
}
