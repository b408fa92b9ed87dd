/*
 * Tracks health and shield, applies damage and knockback from tagged contacts, and handles death.
 * Golpeado runs on every collision enter and stay. A hit sets invencible, and Update then starts
 * Imune, which blinks the mesh, restores control after three blinks and clears invencible after
 * invencibleTimes more. The static canInvencible keeps Imune from starting twice. On death the
 * object is deactivated, a ragdoll linked back through Revive is spawned, and the player is moved
 * to PlayerSpawn.
 */
using UnityEngine;
using System.Collections; 

[System.Serializable]
public class killPlayer : MonoBehaviour {
	
	public AudioClip hitSound;
	public float danoExtra;
	
	[HideInInspector]
	public Vector3 oldPos;
	
	[HideInInspector]
	public bool invencible;
	
	[HideInInspector]
	public float invencibleTimes;
	
	public GameObject mesh;
	public GameObject myRagDoll;
	public GameObject atualRagDoll;
	
	[System.NonSerialized]
	public static bool canInvencible;
	
	public Transform playerSpawn;

	public Ray ray;
	public RaycastHit rayEnd;
	
	[HideInInspector]
	public bool botasFerro;
	
	public int shield;
	public int shieldTotal;
	
	public float health;
	
	
	public int i;
	
	// Use this for initialization
	public void  Start (){
		
		health = 7;
		canInvencible = true;
		
		playerSpawn = GameObject.Find("PlayerSpawn").transform;
		
		if (CharacterStats.defesa == 1)
		GameObject.Find("DefesaBar").renderer.enabled = true;
		
		if (CharacterStats.botasFerro == 1)
		botasFerro = true;
		
		// Names other than these three keep the inspector value of shieldTotal.
		if (name == "Beto")
		shieldTotal = CharacterStats.betoShield;
		
		if (name == "Didi")
		shieldTotal = CharacterStats.didiShield;
		
		if (name == "Afonso")
		shieldTotal = CharacterStats.afonsoShield;
		
		shield = shieldTotal;
	}
	
	public void  OnEnable (){
		
		invencibleTimes = 5;
		collider.enabled = true;
	}
	
	// Update is called once per frame
	public void  Update (){
	
		if (invencible && canInvencible)
		StartCoroutine_Auto(Imune());
	}
	
	public IEnumerator  Imune (){
		
		(GetComponent(typeof(ChangeCharacter)) as ChangeCharacter).cantChange = true;
		
		
		canInvencible = false;
		i = 0;
		while (i < 3)
		{
			mesh.renderer.enabled = true;
			yield return new WaitForSeconds (0.1f);
			mesh.renderer.enabled = false;
			yield return new WaitForSeconds (0.1f);
			++i;
		}
		
		PlayerController.stop = false;
		AimControl.canShoot = true;
		
		i = 0;
		// Each pass takes 0.2 seconds, so the default 5 adds one second after the first 0.6;
		// OnEnable and the end of this method reset it to 5.
		while (i < invencibleTimes)
		{
			mesh.renderer.enabled = true;
			yield return new WaitForSeconds (0.1f);
			mesh.renderer.enabled = false;
			yield return new WaitForSeconds (0.1f);
			++i;
		}
		invencibleTimes = 5;
		
		(GetComponent(typeof(ChangeCharacter)) as ChangeCharacter).cantChange = false;
		
		mesh.renderer.enabled = true;
		invencible = false;
		canInvencible = true;
	}
	
	public void  OnCollisionEnter ( Collision hit  )  {	
		StartCoroutine_Auto(Golpeado(hit));
	}
	
	public void  OnCollisionStay ( Collision hit  )  {	
		StartCoroutine_Auto(Golpeado(hit));
	}
	
	public IEnumerator  Golpeado ( Collision hit  ){
		
		// Only these tags hurt. Deadly2 takes no health but knocks back like Deadly further on.
		if (hit.gameObject.tag != "Deadly" && hit.gameObject.tag != "Deadly2" && hit.gameObject.tag != "Hole" && hit.gameObject.tag != "LavaEspinhos")
		yield break;
		// Hole still applies while invencible.
		if (invencible && hit.gameObject.tag != "Hole")
		yield break;
		if(!(GetComponent(typeof(killPlayer)) as killPlayer).enabled)
		yield break;
		
		if (!(health <= 0))
		{
		if(invencible == false && hit.gameObject.tag == "Deadly")
		{
			
			// Health drops only once the shield is gone, by 1 plus danoExtra, with danoExtra
			// halved when defesa is set; for example, danoExtra 2 with defesa gives 2. With
			// umHomem set, the extra part is subtracted once more.
			if (shield == 0)
			{
				if (CharacterStats.umHomem != 0)
					if (CharacterStats.defesa != 0)
						health -= danoExtra/2;
					else
						health -= danoExtra;
				
			
				if (CharacterStats.defesa != 0)
				health -= 1 + danoExtra/2;
				else
				health -= 1 + danoExtra;
			}
			
			// A hit with shield left costs a shield point instead of health, but only while health
			// is still the starting 7.
			if (health == 7)
			{
			if (shield != 0)
			{
			--shield;
			}
			}
		}
		}
		
		
		
		// Deadly kills once health is used up; Hole and LavaEspinhos kill at once whatever the
		// health.
		if((!(health > 0)) && hit.gameObject.tag == "Deadly" || hit.gameObject.tag == "Hole" || hit.gameObject.tag == "LavaEspinhos")
		{
			PlayerController.inMovingPlatform = false;
			transform.parent.transform.parent = null;
			SpriteAnimation.escada = false;
			
			shield = 0;
			health = 0;
			
			(mesh.GetComponent(typeof(SpriteAnimation)) as SpriteAnimation).gotHit = false;
			(mesh.GetComponent(typeof(SpriteAnimation)) as SpriteAnimation).hit = false;
			mesh.renderer.enabled = false;
			
			transform.parent.transform.parent = null;
			invencible = false;
			canInvencible = true;
			
			(GetComponent(typeof(ChangeCharacter)) as ChangeCharacter).cantChange = false;
			
			AimControl.canShoot = false;
			
			
			// With the collider off and a frame yielded, no further contacts are reported before
			// the object is deactivated.
			collider.enabled = false;
			yield return null;
			
			EscadaMov.deltaY = 0;
			(GetComponent(typeof(PlayerController)) as PlayerController).deltaY = 0;
			(GetComponent(typeof(PlayerController)) as PlayerController).sidePower = false;
			(GetComponent(typeof(EscadaMov)) as EscadaMov).sidePower = false;
			(GetComponent(typeof(CaboMov)) as CaboMov).sidePower = false;
			
			gameObject.SetActive(false);
			
			atualRagDoll = Instantiate(myRagDoll, transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
			
			atualRagDoll.transform.position = new Vector3(atualRagDoll.transform.position.x, atualRagDoll.transform.position.y, -1);
			
			(atualRagDoll.GetComponent(typeof(Revive)) as Revive).player = gameObject;
			
			// Moved while inactive, so the object sits at the spawn point when it is activated
			// again.
			transform.position = playerSpawn.position;
		}
		
		if (!(health <= 0))
		
		if(hit.gameObject.tag == "Deadly" || hit.gameObject.tag == "Deadly2")
		{
		if(invencible == false)
		{
			invencible = false;
			canInvencible = true;
			
			(GetComponent(typeof(ChangeCharacter)) as ChangeCharacter).cantChange = true;
					
			// With botasFerro the player keeps shooting and skips knockback, getting only
			// invencibility.
			if (!botasFerro)
			AimControl.canShoot = false;
			
			audio.volume = 1;
			audio.PlayOneShot(hitSound);
			
			
			// A hit on a ladder hands movement back to PlayerController.
			if((GetComponent(typeof(EscadaMov)) as EscadaMov).enabled)
			{
			(GetComponent(typeof(PlayerController)) as PlayerController).enabled = true; 
			AimControl.canShoot = true;
			EscadaMov.deltaY = 0;
			(GetComponent(typeof(EscadaMov)) as EscadaMov).enabled = false;
			
			SpriteAnimation.escada = false;
			SpriteAnimation.check = true;
			
			}
			
			if (!botasFerro)
			{
			(GetComponent(typeof(PlayerController)) as PlayerController).deltaY = 0;
			(GetComponent(typeof(PlayerController)) as PlayerController).wallJumped = false;
			(mesh.GetComponent(typeof(SpriteAnimation)) as SpriteAnimation).gotHit = true;
			PlayerController.stop = true;
			(GetComponent(typeof(PlayerController)) as PlayerController).deltaX = Mathf.Sign(hit.transform.position.x - transform.position.x) * -14;
			(GetComponent(typeof(PlayerController)) as PlayerController).deltaY = Mathf.Sign(PlayerController.gravidade) * 11;
			}
			// The next Update sees this and starts Imune.
			invencible = true;
			
			}
		}
	}
}
