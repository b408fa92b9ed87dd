/*
 * Animates the player's sprite sheet by choosing a material and shifting its texture offset from
 * the player's state. ChangeX runs every 0.15 s to step the frame column and raise the static
 * check flag, which makes Update start CheckTexture to swap in ladder or charged textures. Update
 * picks the row and the material each frame. Hitten, Rasteira and StopFiring hold the hit,
 * throwing and firing flags for set times, and while they hold, most of Update's material logic is
 * skipped.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimation : MonoBehaviour {
	
	public float Xoffset;
	public float Yoffset;	
	
	[HideInInspector]
	public bool firing;
	
	[HideInInspector]
	public bool throwing;
	public bool dashing;
	public bool ducking;
	[HideInInspector]
	public int contadorSprite;
	
	public PlayerController playerController;
	public EscadaMov escadaMov;
	public GameObject player;
	
	[HideInInspector]
	public bool afonso;
	[HideInInspector]
	public bool didi;
	[HideInInspector]
	public bool beto;
	
	public bool gotHit;
	public bool hit;
	[HideInInspector]
	public AimControl aimCon;
	
	[HideInInspector]
	public Material originalIdleTex;
	[HideInInspector]
	public Material originalFireTex;
	[HideInInspector]
	public Material originalDashTex;
	[HideInInspector]
	public Material previousMaterial;
	
	public Material idleTex;
	public Material fireTex;
	public Material fireTexCharge;
	public Material duckTex;
	public Material duckFireTex;
	public Material dashTex;
	public Material throwTex;
	public Material wallTex;
	public Material duckTexCharge;
	public Material escadaTex;
	public Material escadaFireTex;
	public Material escadaChargeTex;
	public Material escadaDashTex;
	public Material mortalTex;

	public AimControl aimCont;	
	public AudioClip chargeSound;
	[System.NonSerialized]
	public static bool escada;
	[System.NonSerialized]
	public static bool check;

	// Use this for initialization
	IEnumerator Start () {
		playerController = (PlayerController)player.GetComponent(typeof(PlayerController));
		escadaMov = (EscadaMov)player.GetComponent(typeof(EscadaMov));
		InvokeRepeating ("ChangeX", 0.15f, 0.15f);
		// Character flags come from an exact match on the player's name; any other name leaves all
		// three false.
		if (player.name == "Afonso")
			afonso = true;
		if (player.name == "Didi")
			didi = true;
		if (player.name == "Beto")
			beto = true;
		aimCon = (AimControl)player.GetComponent(typeof(AimControl));
		// Kept so CheckTexture can restore the base textures after ladder or charge swaps.
		originalIdleTex = idleTex;
		originalFireTex = fireTex;
		originalDashTex = dashTex;
		yield return null;
		yield return null;
		yield return null;
		renderer.enabled = true;
	}
	
	void OnEnable (){
		// Clears the timed flags so a re-enabled sprite is not left locked in the hit or dash
		// state.
		hit = false;
		gotHit = false;
		firing = false;
		throwing = false;
		
		if (Input.GetKey(Controles.atirar)) {
			renderer.material = fireTex;
			if (ducking){					
				renderer.material = duckFireTex;
				if (beto && aimCon.betoCharge > 0.4f)
					renderer.material = duckTexCharge;
					}
				}
		else {
			renderer.material = idleTex;
			if (ducking)
			renderer.material = duckTex;
		}
						
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(Xoffset,Yoffset));			
	}
	
	void Update(){
		// Below a time scale of 0.1 nothing here runs, not even the previousMaterial update.
		if (Time.timeScale >= 0.1f){
			
			//Dependências superiores:
			dashing = playerController.dashing;
			ducking = PlayerController.ducking;
		
			// gotHit is a one-shot request that becomes hit for the 0.6 s that Hitten runs.
			if (gotHit){
				hit = true;
				gotHit = false;
				StartCoroutine(Hitten());
			}
			
			if (check)
				StartCoroutine(CheckTexture());
			
			if (!hit){
				
				if (!dashing) {
					// On the ground or a ladder, moving uses row 0.5 and standing uses 0.75; in
					// the air, the 0.25 row is used only when the vertical speed exceeds 2,
					// otherwise the previous row stays.
					if (playerController.altura < 0.9f || escada) {
						transform.localPosition = new Vector3(transform.localPosition.x, 0.2f, transform.localPosition.z);
						if ((playerController.deltaX != 0 || EscadaMov.deltaY != 0) && Time.timeScale == 1)
							Yoffset = 0.5f;
						else 
							Yoffset = 0.75f;
					}
					else
						if (Mathf.Abs(playerController.deltaY) > 2){
							Yoffset = 0.25f;
								transform.localPosition = new Vector3(transform.localPosition.x, -0.1f, transform.localPosition.z);
							}
				}
				
				if (!throwing) {
					if (playerController.wallClose && playerController.canWall)
					renderer.material = wallTex;
					else
					if (previousMaterial == wallTex)
					if (Mathf.Sign(transform.parent.localScale.z) != Mathf.Sign (playerController.deltaX)) {
					renderer.material = idleTex;
						if (ducking)
							renderer.material = duckTex;
						if (Input.GetKey(Controles.atirar)) {
							renderer.material = fireTex;
							if (ducking){					
								renderer.material = duckFireTex;
								if (beto && aimCon.betoCharge > 0.4f)
									renderer.material = duckTexCharge;
							}
						}
					}
					if (Input.GetKeyDown(Controles.atirar) && Time.timeScale == 1 && AimControl.canShoot) {
						renderer.material = fireTex;
						if (ducking){					
							renderer.material = duckFireTex;
							if (beto && aimCon.betoCharge > 0.4f)
								renderer.material = duckTexCharge;
						}
					}
					// Releasing fire starts StopFiring, which keeps firing true for 12 steps of
					// 0.05 s, about 0.6 s.
					if (Input.GetKeyUp(Controles.atirar) && Time.timeScale == 1 && AimControl.canShoot)
						StartCoroutine (StopFiring());
					// Started on every frame that dashing holds.
					if (dashing)
						StartCoroutine(Rasteira());
					if (escada && firing && EscadaMov.deltaY != 0) {
						renderer.material = idleTex;
						firing = false;
					}		
					
				}
				
				if (didi && PlayerController.proibirPuloDuplo)
					renderer.material = mortalTex;
				
				if (Input.GetKey(Controles.atirar) && Time.timeScale == 1 && escada && EscadaMov.deltaY == 0)
					renderer.material = fireTex;
				
				if (escada){
					transform.localPosition = new Vector3(transform.localPosition.x, -0.1f, transform.localPosition.z);
					if (beto && aimCon.betoCharge > 0.4f)
						renderer.material = escadaChargeTex;
					if (escadaMov.begin)
						renderer.material = idleTex;
				}
				
				renderer.material.SetTextureOffset ("_MainTex", new Vector2(Xoffset,Yoffset));
			
		}
		// Read on the next frame by the wall-exit check.
		previousMaterial = renderer.material;
		}
	}
	
	IEnumerator Hitten (){
		throwing = false;
		transform.localPosition = new Vector3(transform.localPosition.x, 0.2f, transform.localPosition.z);
		idleTex = originalIdleTex;
		renderer.material = idleTex;
		if (ducking)
			renderer.material = duckTex;
		// Row 1 is the hit pose, held for 0.6 s before hit clears.
		Yoffset = 1;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(Xoffset,Yoffset));
		yield return new WaitForSeconds (0.6f);
		hit = false;
	}
	
	IEnumerator Rasteira (){
		transform.localPosition = new Vector3(transform.localPosition.x, 0.2f, transform.localPosition.z);
		renderer.material = dashTex;
		// While throwing is true, Update's material block is skipped, until 0.1 s after the pose
		// is restored.
		throwing = true;
		if (dashing)
			yield return new WaitForSeconds (0.4f);
		else
			yield return new WaitForSeconds (0.3f);
			
		if (Input.GetKey(Controles.atirar)) {
			renderer.material = fireTex;
			if (ducking){					
					renderer.material = duckFireTex;
					if (beto && aimCon.betoCharge > 0.4f)
						renderer.material = duckTexCharge;
			}
		}
		else {
			renderer.material = idleTex;
			if (ducking)
				renderer.material = duckTex;
		}			
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(Xoffset,Yoffset));
		yield return new WaitForSeconds (0.1f);
		throwing = false;
	}	
	
	void ChangeX()
	{
		// The column steps by 0.25 unless on a ladder or Afonso is firing while standing still. On
		// a ladder it steps only while climbing.
		if (!escada && (!afonso || !firing || Input.GetKeyDown(Controles.atirar) || playerController.deltaX != 0))
		Xoffset += 0.25f;
		else {
		if (EscadaMov.deltaY != 0)
		Xoffset += 0.25f;
		}
		// With Beto's charge above 0.8, a second step 0.07 s later doubles the frame rate.
		if (beto && Input.GetKey(Controles.atirar) && aimCon.betoCharge > 0.8f)
			StartCoroutine(BetoCharge());
		check = true;
		// The column wraps after 0.75: 0.75 + 0.25 = 1.0 resets to 0, giving four frames.
		if (Xoffset > 0.75f)
		Xoffset = 0;	
	}
	
	IEnumerator BetoCharge (){
		yield return new WaitForSeconds(0.07f);
		Xoffset += 0.25f;
	}
	
	IEnumerator StopFiring ()
	{
		firing = true;
		contadorSprite = 0;
		while(contadorSprite < 12){
			firing = true;
			yield return new WaitForSeconds(0.05f);
			contadorSprite++;
		}
		firing = false;
	}
	
	IEnumerator CheckTexture (){
		// Resets to the originals first, so a swap lasts only while its condition holds.
		idleTex = originalIdleTex;
		fireTex = originalFireTex;
		dashTex = originalDashTex;
		if (beto){
			GameObject.Find ("ArmaBeto").audio.volume = 0;
			GameObject.Find ("ArmaBeto").audio.pitch = 1;
			if (Input.GetKey(Controles.atirar) && aimCon.betoCharge > 0.3f && AimControl.canShoot)
				if (playerController.enabled == false || PlayerController.stop == false){
				// The volume and pitch of ArmaBeto rise with charge: a charge of 1 gives volume
				// 0.9 and pitch 1.0.
				GameObject.Find ("ArmaBeto").audio.volume = 0.7f + (aimCon.betoCharge)/5;
				GameObject.Find ("ArmaBeto").audio.pitch = 0.8f + (aimCon.betoCharge)/5;
				fireTex = fireTexCharge;
				}
		}
		if (escada && !hit){
			idleTex = escadaTex;
			fireTex = escadaFireTex;
			dashTex = escadaDashTex;
		}
		
		if (!hit && !throwing){
			// Keeps the fire pose while StopFiring holds firing or the key is down, and falls back
			// to idle only once firing is false.
			if (AimControl.canShoot && Time.timeScale == 1 && (firing == true || Input.GetKey(Controles.atirar))) {
					renderer.material = fireTex;
					if (ducking){					
						renderer.material = duckFireTex;
						if (beto && aimCon.betoCharge > 0.4f)
							renderer.material = duckTexCharge;
				}
			}
			else if (!firing){
				renderer.material = idleTex;
				if (ducking)
				renderer.material = duckTex;
			}
		}
		yield return null;
		check = false;
	}
}
