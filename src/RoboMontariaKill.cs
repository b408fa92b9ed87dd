/*
 * Handles damage and death for the ridden robot. A collision with a Deadly or LavaEspinhos object
 * costs health and sets invencible, which makes Update start Imune once to blink the sprites and
 * later clear the flag. Morte, reached at zero health or on touching a Hole, puts the player back
 * at the robot's position, spawns the death object and destroys the robot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RoboMontariaKill : MonoBehaviour {

	public AudioClip hitSound;
	
	public float dano;
	
	public GameObject death;
	
	[HideInInspector]
	public GameObject deathAtual;
	
	[HideInInspector]
	public GameObject player;
	
	[HideInInspector]
	public bool invencible;
	
	public float invencibleTime;
	
	public GameObject[] sprites;
	
	public bool canInvencible;
	
	public bool gotHit;
	
	public float health;
	
	public int i;
	
	public int i2;
	
	public void Start (){
		canInvencible = true;
	}
	
	public void Update (){
		// Imune clears canInvencible at once, so only one blinking coroutine runs per hit.
		if(invencible && canInvencible) StartCoroutine(Imune());
	}
	
	public void OnCollisionEnter ( Collision hit ){
		// Collisions with the empty robot, original or clone, are ignored.
		if(hit.gameObject.name == "RoboMontariaVazio" || hit.gameObject.name == "RoboMontariaVazio(Clone)") return;
		if(hit.gameObject.tag == "Deadly" || hit.gameObject.tag == "LavaEspinhos"){
			if(health > 0 && !invencible){
				audio.Play();
				health-= dano;
				// When CharacterStats.umHomem is nonzero the damage is doubled. For example,
				// health 3 with dano 1 drops to 1.
				if(CharacterStats.umHomem != 0) health-= dano;
				(( GetComponent(typeof(killPlayer)) as killPlayer)).health = health;
				canInvencible = true;
				invencible = true;
			}
			// This check is outside the invencible test, so health already at or below 0 kills on
			// any later deadly touch.
			if(health <=0) Morte();
		}
		if(hit.gameObject.tag == "Hole")Morte();
	}
	
	public void Morte (){
		player = (( GetComponent(typeof(RoboMontariaController)) as RoboMontariaController)).player;
		player.SetActive(true);
		player.transform.position = transform.position;
		Vector3 playerPos = player.transform.position; playerPos.z = 0; player.transform.position = playerPos; 
		(( player.GetComponent(typeof(killPlayer)) as killPlayer)).invencible = true;
		RoboMontariaVazio.montou = false;
		Vector3 playerScale = player.transform.localScale; playerScale.z = Mathf.Sign(transform.localScale.x); player.transform.localScale = playerScale;
		(( player.GetComponent(typeof(PlayerController)) as PlayerController)).deltaY = 2;
		AimControl.canShoot = true;
		(( player.GetComponent(typeof(AimControl)) as AimControl)).delay=false;
		deathAtual = (GameObject) Instantiate(death, transform.position, Quaternion.Euler(Vector3.zero));
		Vector3 deathScale = deathAtual.transform.localScale; deathScale.x = transform.localScale.x; deathAtual.transform.localScale = deathScale;
		Destroy(gameObject);
	}
	
	public IEnumerator Imune (){
		canInvencible = false;
		i = 0;
		gotHit = true;
		// Four hide-and-show cycles of invencibleTime/10 each take 0.8 of invencibleTime in total,
		// for example 0.8 s for 1. gotHit is true only during the first cycle.
		while(i<4){
			DisableMesh();
			yield return new WaitForSeconds(invencibleTime/10);
			EnableMesh();
			yield return new WaitForSeconds(invencibleTime/10);
			(( GetComponent(typeof(RoboMontariaController)) as RoboMontariaController)).deltaX = -0.1f;
			gotHit = false;
			i++;
		}
		invencible = false;
		canInvencible = true;
	}
	
	public void DisableMesh (){
		// Null entries in sprites are skipped.
		for(i2=0 ; i2 < sprites.Length ; i2++) if(sprites[i2] != null) sprites[i2].renderer.enabled=false;
	}
	
	public void EnableMesh (){
		for(i2=0 ; i2 < sprites.Length ; i2++) if(sprites[i2] != null) sprites[i2].renderer.enabled=true;
	}
}
