/*
 * A player bullet that plays its shot sound on the shared Audio1 object, turns into smoke after
 * tempoDestruir, and on collision takes poder from an EnemyHit on layer-15 objects. A bullet
 * tagged Bazooka keeps flying and can hit several enemies. Any other bullet hides itself and is
 * destroyed half a second after its first contact. alreadyHit and lasthit stop the same contact
 * from dealing damage twice.
 */
using UnityEngine;
using System.Collections;

public class Bala : MonoBehaviour {

	public GameObject audio1;
	[HideInInspector]
	public GameObject smokeAtual;
	public GameObject smokeFX, sparkFX;
	public float tempoDestruir;
	public AudioClip ricochet;
	public GameObject tiroNovo;
	[HideInInspector]
	public bool alreadyHit;
	[HideInInspector]
	public GameObject lasthit;
	public bool granada;
	public GameObject[] sprites;
	
	[HideInInspector]
	public int i;
	public float poder;
	
	IEnumerator Start() {
		
		
		
		// When CharacterStats.tiro is 1, poder doubles (5 becomes 10), except on an object named
		// BalaFall.
		if (CharacterStats.tiro == 1 && name != "BalaFall") {
			tiroNovo.renderer.enabled = true;
			poder = poder + poder;
		}
		
		audio1 = GameObject.Find("Audio1");
		
		// Playing this clip on Audio1's source means the sound is not cut off when this bullet is
		// destroyed.
		if(audio && audio.enabled && audio.volume != 0)
			audio1.audio.PlayOneShot(audio.clip);
		
		yield return new WaitForSeconds(0.2f);
		if (gameObject.name == "TrailPrefab(Clone)") {
			collider.enabled = false;
		}
		
		yield return new WaitForSeconds(tempoDestruir);
		
		smokeAtual = (GameObject)(Instantiate(smokeFX, transform.position, Quaternion.Euler (Vector3.zero)));
		Destroy(gameObject);		
	}
	
	
	
	IEnumerator OnCollisionEnter(Collision hit) {	
		
		// Contacts on layer 21 are ignored with no state change.
		if (hit.gameObject.layer == 21) {
			yield break;
		}
		
		if (hit.gameObject.tag != "ParedeInvisivel"){
			if (gameObject.tag ==  "Bazooka") {
				// A bazooka clears the flag on every contact, so only the lasthit check keeps it
				// from damaging the same enemy twice in a row.
				alreadyHit = false;
			}
			//Bateu no inimigo.
			if (hit.gameObject.layer == 15 && hit.gameObject != lasthit) {
				if (gameObject.tag == "Bazooka" || !alreadyHit) {
					alreadyHit = true;
					lasthit = hit.gameObject;
					
					((EnemyHit)hit.gameObject.GetComponent(typeof(EnemyHit))).life -= poder;
					Debug.Log(((EnemyHit)hit.gameObject.GetComponent(typeof(EnemyHit))).life);
					((EnemyHit)hit.gameObject.GetComponent(typeof(EnemyHit))).hit = true;
					smokeAtual = (GameObject)(Instantiate(sparkFX, transform.position, Quaternion.Euler (Vector3.zero)));
				}
			}
			
			if (hit.gameObject.layer == 16) {
				if (gameObject.tag == "Bazooka" || !alreadyHit) {
					alreadyHit = true;
					smokeAtual = (GameObject)(Instantiate(smokeFX, transform.position, Quaternion.Euler (Vector3.zero)));
					audio1.audio.Stop();
					audio1.audio.PlayOneShot(ricochet);
				}
			}
			
			if (hit.gameObject.layer == 10 && hit.gameObject.name != "WaterBarrel") {
				if (gameObject.tag == "Bazooka" || !alreadyHit) {
					alreadyHit = true;
					smokeAtual = (GameObject)(Instantiate(smokeFX, transform.position, Quaternion.Euler (Vector3.zero)));
					// A grenade hitting a surface whose normal points down, such as a ceiling,
					// flips its smoke upside down.
					if (hit.contacts[0].normal.y < 0 && granada) {
						var scale = smokeAtual.transform.localScale;
						scale.y = -scale.y;
						smokeAtual.transform.localScale = scale;
					}
					Destroy (gameObject);
				}
			}
			
			//Se nao for uma bazooca, destroi ela, caso for, continua rolando.
			
			if (gameObject.tag != "Bazooka") {
				renderer.enabled = false;
				
				for (i=0; i < sprites.Length; i++) {
					if (sprites[i] !=  null) {
						sprites[i].renderer.enabled = false;
					}
				}
				
				rigidbody.velocity = Vector3.zero;
				collider.enabled = false;
				Destroy(gameObject, 0.5f);
			}
			
			if (gameObject.tag == "Bazooka") {
				// After an enemy hit other than Passaros, the collider is off for 0.15 s so the
				// bazooka can pass through.
				if (hit.gameObject.layer == 15 && hit.gameObject.name != "Passaros") {
					collider.enabled = false;
					yield return new WaitForSeconds(0.15f);
					collider.enabled = true;
				}
			}
			
		} else {
			Destroy(gameObject);
		}
		
		// These targets destroy the bullet whatever its tag, bazookas included.
		if (hit.gameObject.name == "WaterBarrel" || hit.gameObject.layer == 16 || hit.gameObject.name == "MiniBossEspaço") {
			Destroy(gameObject);
		}
		
	}
	
	void OnBecameInvisible() {
		DestroyObject(gameObject, 0.2f);
	}
	
}
