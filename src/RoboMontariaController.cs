/*
 * Moves a rideable robot with its own physics that uses a fixed time step. Each Update applies
 * gravity, finds floors and ceilings with three vertical raycasts, reads jump and horizontal
 * input, blocks walls with three horizontal raycasts, switches the shake and leg sprites to match
 * the motion, and moves the transform. Start caches the body-part components by object name and
 * blocks dashing for 0.5 s. SairRobo hands control back to the player and leaves an empty robot
 * object behind that carries this robot's health.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RoboMontariaController : MonoBehaviour {

	public AudioClip puloRobo;
	
	public AudioClip robotLand;
	
	public float speed;
	
	public float jumpHeight;
	
	[System.NonSerialized]
	public static float gravidade;
	
	public GameObject player;
	
	public GameObject vazio;
	
	public GameObject vazioAtual;
	
	[HideInInspector]
	public bool grounded;
	
	[HideInInspector]
	public bool stop;
	
	[HideInInspector]
	public float deltaY;
	
	[HideInInspector]
	public float deltaX;
	
	[HideInInspector]
	public bool cantDash;
	
	[HideInInspector]
	public Vector3 finalmovement;
	
	public PlayerController playerCon;
	
	public AimControl aimCon;
	
	public AimControlRobo myAimCon;
	
	public RoboMontariaKill kill;
	
	public GameObject fogo;
	
	public Transform corpo;
	
	public Shake corpoShake;
	
	public Shake bracoShake;
	
	public Shake pernaFShake;
	
	public Shake pernaF2Shake;
	
	public Shake pernaTShake;
	
	public Shake pernaT2Shake;
	
	public SpriteRenderer perna1Sprite;
	
	public SpriteRenderer perna1JumpSprite;
	
	public SpriteRenderer perna2Sprite;
	
	public SpriteRenderer perna2JumpSprite;
	
	[HideInInspector]
	public Vector3 s;
	
	[HideInInspector]
	public BoxCollider col;
	
	public LayerMask collisionMask;
	
	[HideInInspector]
	public Ray ray;
	
	[HideInInspector]
	public RaycastHit hit;
	
	[HideInInspector]
	public float altura;
	
	[System.NonSerialized]
	public static float myDeltaTime = 0.01666666f;
	
	[HideInInspector]
	public Transform myTransform;
	
	[HideInInspector]
	public float f;
	
	public IEnumerator Start (){
		myAimCon = (GetComponent(typeof(AimControlRobo)) as AimControlRobo);
		playerCon = (GetComponent(typeof(PlayerController)) as PlayerController);
		aimCon = (GetComponent(typeof(AimControl)) as AimControl);
		kill = (GetComponent(typeof(RoboMontariaKill)) as RoboMontariaKill);
		cantDash = true;
		myTransform = transform;
		col = (GetComponent(typeof(BoxCollider)) as BoxCollider);
		s = col.size;
		gravidade = 30;
		corpo = GameObject.Find("RMCorpo").transform;
		corpoShake = (GameObject.Find("RMCorpo").GetComponent(typeof(Shake)) as Shake);
		bracoShake = (GameObject.Find("RMBraçoParent").GetComponent(typeof(Shake)) as Shake);
		pernaFShake = (GameObject.Find("RMPernaFrenteParent").GetComponent(typeof(Shake)) as Shake);
		pernaF2Shake = (GameObject.Find("RMPernaFrente").GetComponent(typeof(Shake)) as Shake);
		pernaTShake = (GameObject.Find("RMPernaTrásParent").GetComponent(typeof(Shake)) as Shake);
		pernaT2Shake = (GameObject.Find("RMPernaTrás").GetComponent(typeof(Shake)) as Shake);
		perna1Sprite = (GameObject.Find("RMPernaFrente").GetComponent(typeof(SpriteRenderer)) as SpriteRenderer);
		perna1JumpSprite = (GameObject.Find("RMPernaFrentePulo").GetComponent(typeof(SpriteRenderer)) as SpriteRenderer);
		perna2Sprite = (GameObject.Find("RMPernaTrás").GetComponent(typeof(SpriteRenderer)) as SpriteRenderer);
		perna2JumpSprite = (GameObject.Find("RMPernaTrásPulo").GetComponent(typeof(SpriteRenderer)) as SpriteRenderer);
		yield return new WaitForSeconds(0.5f);
		cantDash = false;
	}
	
	public void Update (){
		// Nothing moves while the game runs at any timeScale other than 1.
		if(Time.timeScale != 1) return;
		// grounded is cleared only when there was vertical motion last frame, so a robot standing
		// still keeps grounded true and does not replay the landing sound.
		if(deltaY != 0) grounded = false;
		// Gravity always makes deltaY nonzero, so the rays run every frame. A standing robot gets
		// -30/60 = -0.5, hits the floor, snaps back and returns to 0.
		deltaY -= gravidade*myDeltaTime;
		for(f=-1 ;  (f<2)  &&  (deltaY != 0)  ; f+=1){
			// Rays start at x offsets of -s.x/2, 0 and +s.x/2, a quarter of the height toward the
			// direction of motion, and point up or down with deltaY. The loop stops once a hit
			// sets deltaY to 0.
			ray = new Ray(myTransform.position + ((Vector3) new Vector2(f*(s.x/2), Mathf.Sign(deltaY)*s.y/4)), ((Vector3)new Vector2(0, deltaY)));
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)){
				if(deltaY < 0)
				if(myTransform.position.y - hit.point.y < 1.8f){
					altura = hit.point.y+1.7f;
					Vector3 landPos = myTransform.position; landPos.y = altura; myTransform.position = landPos;
					deltaY = 0;
					if(!grounded) audio.PlayOneShot(robotLand);
					grounded = true;
				}
				// A ceiling less than 0.5 away while rising turns the jump into a fall of -0.5.
				if(deltaY > 0)
				if(hit.distance < 0.5f)
					deltaY = -0.5f;
			}
		}
		if(!stop){
			// A jump needs deltaY exactly 0, which means grounded after the floor snap, and is not
			// allowed while holding down.
			if(Input.GetKeyDown(Controles.pular) && !(Input.GetAxisRaw("Vertical") < 0) && deltaY == 0){ 
				deltaY = Mathf.Sign(gravidade)*jumpHeight;
				audio.PlayOneShot(puloRobo);
			}
			// Releasing jump while still rising divides the speed by 5, which gives a variable
			// jump height. For example, 12 becomes 2.4.
			if(Input.GetKeyUp(Controles.pular) && !(Mathf.Sign(gravidade)*deltaY <= 0))deltaY/=5;
		}
		if(stop) deltaX = 0;
		if(!stop){
			deltaX = speed*Input.GetAxis("Horizontal");
			if(deltaX != 0 && !stop){
				Vector3 scale = transform.localScale; scale.x = Mathf.Sign(deltaX); transform.localScale = scale;
				// The static AimControl.sinal takes the sign of the last nonzero horizontal input.
				AimControl.sinal = deltaX;
			}
		}
		fogo.SetActive(false);
		for(f=-1 ;  (f<2)  &&  (deltaX != 0)  ; f+=1){
			// Rays at the collider centre and ±s.y/2.3 above and below it are cast along the
			// movement. Any hit closer than 1 cancels horizontal motion for this frame.
			ray = new Ray(myTransform.position + col.center + ((Vector3) new Vector2(0, s.y/2.3f*f)),((Vector3)new Vector2(deltaX, 0)));
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask) && (hit.distance < 1)){
				deltaX = 0;
			}
		}
		if(deltaX != 0 && deltaY == 0 && !stop){
			corpoShake.enabled = true;
			bracoShake.enabled = true;
			pernaFShake.enabled = true;
			pernaF2Shake.enabled = true;
			pernaTShake.enabled = true;
			pernaT2Shake.enabled = true;
		}
		else{
			corpoShake.enabled = false;
			bracoShake.enabled = false;
			pernaFShake.enabled = false;
			pernaF2Shake.enabled = false;
			pernaTShake.enabled = false;
			pernaT2Shake.enabled = false;
		}
		if(deltaY != 0){
			perna1Sprite.enabled = false;
			perna1JumpSprite.enabled = true;
			perna2Sprite.enabled = false;
			perna2JumpSprite.enabled = true;
		}
		else{
			perna1Sprite.enabled = true;
			perna1JumpSprite.enabled = false;
			perna2Sprite.enabled = true;
			perna2JumpSprite.enabled = false;
		}
		if(Input.GetKeyDown(Controles.trocarPersonagem) && !stop) SairRobo();
		finalmovement.y = deltaY;
		finalmovement.x = deltaX;
		// stop is copied from PlayerController only after input is read, so a change takes effect
		// on the next frame.
		stop = PlayerController.stop;
		myTransform.position = myTransform.position + finalmovement*myDeltaTime;
	}
	
	public void SairRobo (){
		player.SetActive(true);
		player.transform.position = transform.position;
		Vector3 playerPos = player.transform.position; playerPos.z = 0; player.transform.position = playerPos; 
		// The player faces by the sign of its z scale, taken from the robot's x scale.
		Vector3 playerScale = player.transform.localScale; playerScale.z = Mathf.Sign(transform.localScale.x); player.transform.localScale = playerScale;
		(( player.GetComponent(typeof(PlayerController)) as PlayerController)).deltaY = 2;
		AimControl.canShoot = true;
		(( player.GetComponent(typeof(AimControl)) as AimControl)).delay=false;
		vazioAtual = (GameObject) Instantiate(vazio, transform.position, Quaternion.Euler(Vector3.zero));
		Vector3 vazioScale = vazioAtual.transform.localScale; vazioScale.x = transform.localScale.x; vazioAtual.transform.localScale = vazioScale;
		(( vazioAtual.GetComponent(typeof(RoboMontariaKill)) as RoboMontariaKill)).health = (( GetComponent(typeof(RoboMontariaKill)) as RoboMontariaKill)).health;
		RoboMontariaVazio.montou = false;
		Destroy(gameObject);
	}
}
