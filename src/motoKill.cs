/*
 * Handles damage and removal for the object it sits on. A collision with a "Deadly"-tagged object,
 * or setting forceHit, runs TakeHit, which lowers the health kept on the killPlayer component and
 * sets invencible. Update then starts Imune, which blinks the sprites. Health at or below zero, or
 * touching a "Hole"-tagged object, calls Morte.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class motoKill : MonoBehaviour {

	public AudioClip hitSound;

	public float dano;

	public GameObject death;
	[HideInInspector]
	public GameObject deathAtual;
	[HideInInspector]
	public bool invencible;
	/// <summary>
	/// Imune waits invencibleTime / 10 eight times, so the blink lasts 0.8 × invencibleTime; for
	/// example, 2 gives 1.6 seconds.
	/// </summary>
	public float invencibleTime;
	[HideInInspector]
	public bool forceHit;
	public GameObject[] sprites;
	public bool reverso;

	[HideInInspector]
	public bool canInvencible;
	[HideInInspector]
	public bool gotHit;
	public float health;
	[HideInInspector]
	public int i = 0;
	[HideInInspector]
	public int i2 = 0;

	public void Start (){
		canInvencible = true;
	}

	public void Update (){
		// Imune clears canInvencible as soon as it starts, so only one blink runs while invencible
		// stays true.
		if (invencible && canInvencible){
			StartCoroutine(Imune());
		}
		if (forceHit){
			forceHit = false;
			StartCoroutine(TakeHit());
		}
	}

	public void OnCollisionEnter (Collision hit){
		if (hit.gameObject.tag == "Deadly"){
			StartCoroutine(TakeHit());
			// A negative deltaX is turned positive, so -3 becomes 3; zero or positive values are
			// left as they are.
			if (!((GetComponent(typeof (MotoController)) as MotoController).deltaX >= 0)){
				(GetComponent(typeof (MotoController)) as MotoController).deltaX = -(GetComponent(typeof (MotoController)) as MotoController).deltaX;
			}
		}
		if (hit.gameObject.tag == "Hole"){
			Morte();
		}
	}

	public IEnumerator TakeHit (){
		if (!(health <= 0) && !(invencible)){
			// Health is read from killPlayer, reduced and written back, so killPlayer holds the
			// shared value: 3 with dano 1 leaves 2 in both.
			health = (GetComponent(typeof (killPlayer)) as killPlayer).health;
			audio.PlayOneShot(hitSound);
			health -= dano;
			(GetComponent(typeof (killPlayer)) as killPlayer).health = health;
			canInvencible = true;
			invencible = true;
		}
		// This check runs whether or not damage was applied, so a hit during invincibility can
		// still call Morte if health is already zero.
		if (!(health > 0)){
			Morte();
		}
		// Morte destroys this object, which stops the coroutine, so the camera step below runs
		// only if the object survived the hit.
		yield return new WaitForSeconds(0.5f);
		if (!(reverso)){
			Vector3 camPos = GameObject.Find("CameraDestinedX").transform.localPosition;
			camPos.x = 11;
			GameObject.Find("CameraDestinedX").transform.localPosition = camPos;
		}
	}

	public void Morte (){
		if (GameObject.Find("BossMusic") != null){
			GameObject.Find("BossMusic").audio.volume = 0;
		}
		GameObject.Find("HUD").audio.volume = 0;
		// Detaching CameraDestinedX keeps Destroy from removing it along with this object when it
		// is a child.
		GameObject.Find("CameraDestinedX").transform.parent = null;
		(GameObject.Find("CameraDestinedX").GetComponent(typeof (Move)) as Move).enabled = true;
		Instantiate(death, transform.position, Quaternion.Euler(Vector3.zero));
		Destroy(gameObject);
	}

	public IEnumerator Imune (){
		canInvencible = false;
		i = 0;
		gotHit = true;
		for (; i < 4; i++) {
			DisableMesh();
			yield return new WaitForSeconds( invencibleTime / 10);
			EnableMesh();
			yield return new WaitForSeconds( invencibleTime / 10);
			// gotHit stays true only for the first blink cycle.
			gotHit = false;
		}
		invencible = false;
		canInvencible = true;
	}

	public void DisableMesh (){
		// Null entries in sprites are skipped.
		for (i2 = 0; i2 < sprites.Length; i2++) {
			if (!(sprites[i2] == null)){
				sprites[i2].renderer.enabled = false;
			}
		}
	}

	public void EnableMesh (){
		for (i2 = 0; i2 < sprites.Length; i2++) {
			if (!(sprites[i2] == null)){
				sprites[i2].renderer.enabled = true;
			}
		}
	}

}
