/*
 * Drives a boss whose role is fixed when Start runs. With detectarMorte set, it only watches for
 * death: every 0.2 s it copies its own life minus 100 onto benderVidaDummy, and once its life
 * falls under 100 it runs a death sequence, changes CharacterStats.bossPassword and later enables
 * the level exit. Otherwise it waits 6 s, shows the boss bar and starts NextAttack, which picks
 * one of four attack coroutines; each attack calls NextAttack again when it ends, so exactly one
 * chain runs. Update eases the body height and horizontal position toward destinoCorpo and
 * destinoX, which the attacks keep retargeting.
 */
using UnityEngine;
using System.Collections;

public class Bender : MonoBehaviour {
	
	public GameObject benderVidaDummy;
	/// <summary>
	/// Read once when Start begins to choose watcher or attacker mode; Jump and JumpBeer also set
	/// it true while they run, which stops Update from easing the position.
	/// </summary>
	public bool detectarMorte;
	public GameObject bossBar;
	
	public Transform corpo;
	public GameObject fireFogo;
	public GameObject cerveja1;
	
	public GameObject corpo2;
	public GameObject corpo3;
	public GameObject corpo4;
	public GameObject corpo5;
	
	/// <summary>
	/// Bounds for random X targets; integer Random.Range excludes maximoX, so targets run from
	/// minimoX to maximoX - 1.
	/// </summary>
	public int minimoX;
	public int maximoX;
	
	[HideInInspector]
	public GameObject fireFogoAtual;
	
	/// <summary>
	/// Whole-unit local x target that Update approaches at 4 units per second.
	/// </summary>
	[HideInInspector]
	public int destinoX;
	
	[HideInInspector]
	public float destinoCorpo;
	
	/// <summary>
	/// Loop counter shared by NextAttack and the attacks; only one attack runs at a time, since
	/// each starts NextAttack only after its own steps finish.
	/// </summary>
	[HideInInspector]
	public int i;
	
	/// <summary>
	/// Frame index for HeadSpin; a spin starts only while it is 0 and resets it to 0 when done.
	/// </summary>
	[HideInInspector]
	public int i2;
	
	public GameObject morte;
	
	public IEnumerator Start(){
		if(detectarMorte == true){
		while(true){
			yield return new WaitForSeconds(0.2f);
			// Example: own life 350 gives the dummy 250.
			benderVidaDummy.GetComponent<EnemyHit>().life = GetComponent<EnemyHit>().life - 100;
			if(GetComponent<EnemyHit>().life < 100){
				GetComponent<BoxCollider>().enabled = false;
				GameObject.Find("CorpoSprites").GetComponent<FlashRenderer>().enabled = true;
				GameObject.Find("Perna1").GetComponent<FlashRenderer>().enabled = true;
				GameObject.Find("Perna2").GetComponent<FlashRenderer>().enabled = true;
				GameObject.Find("BenderHead").GetComponent<FlashRenderer>().enabled = true;
				GameObject.Find("BracoBender").GetComponent<FlashRenderer>().enabled = true;
				// Reached through the Bender component on the object named Bender, so that
				// instance's body segments flash too.
				GameObject.Find("Bender").GetComponent<Bender>().corpo2.GetComponent<FlashRenderer>().enabled = true;
				GameObject.Find("Bender").GetComponent<Bender>().corpo3.GetComponent<FlashRenderer>().enabled = true;
				GameObject.Find("Bender").GetComponent<Bender>().corpo4.GetComponent<FlashRenderer>().enabled = true;
				GameObject.Find("Bender").GetComponent<Bender>().corpo5.GetComponent<FlashRenderer>().enabled = true;
				GameObject.Find("Perna1").GetComponent<BoxCollider>().enabled = false;
				GameObject.Find("Perna2").GetComponent<BoxCollider>().enabled = false;
				GameObject.Find("Perna1").GetComponent<Shake>().enabled = false;
				GameObject.Find("Perna2").GetComponent<Shake>().enabled = false;
				GameObject.Find("BracoBender").GetComponent<Shake>().enabled = false;
				// Disabling the attacker also ends the loops in Beer and Fire, which check
				// enabled.
				GameObject.Find("Bender").GetComponent<Bender>().enabled = false;
				corpo.GetComponent<wy>().enabled = true;
				GetComponent<wy>().enabled = true;
				// Once detached, corpo and this object are no longer destroyed along with a
				// destroyed parent.
				corpo.transform.parent = null;
				transform.parent = null;
				Destroy(GameObject.Find("BenderFireMouth"));
				Destroy(GameObject.Find("Bender"));
				morte.SetActive(true);
				// Replaces the character at index 2 with "1"; the string needs at least three
				// characters or Remove throws.
				CharacterStats.bossPassword = CharacterStats.bossPassword.Remove(2,1);
				CharacterStats.bossPassword = CharacterStats.bossPassword.Insert(2,"1");
				GetComponent<SoundCombo>().enabled = true;
				Destroy(GameObject.Find("BossBar"));
				GameObject.Find("BossMusic").audio.Stop();
				// WaitForSeconds counts scaled time, so the 0.3 s wait at timeScale 0.1 lasts
				// about 3 real seconds.
				Time.timeScale = 0.1f;
				yield return new WaitForSeconds(0.3f);
				Time.timeScale = 1;
				yield return new WaitForSeconds(5);
				GameObject.Find("SairFase").GetComponent<sairFase>().enabled = true;
				// Ends the watcher for good; the attack setup below only runs when detectarMorte
				// was false at the start.
				yield break;
			}
			}
		}
		// Update starts easing toward these targets during the 6 s wait before the first attack.
		destinoCorpo = 3;
		destinoX = 4;
		
		
		yield return new WaitForSeconds(6);
		bossBar.SetActive(true);
		StartCoroutine(NextAttack());
	}
	
	public IEnumerator NextAttack(){
		// Integer Random.Range excludes 4, so i is 0 to 3 and exactly one attack starts.
		i = Random.Range(0,4);
		if(i == 0){
			StartCoroutine(JumpBeer());
		}
		if(i == 1){
			StartCoroutine(Fire());
		}
		if(i == 2){
			StartCoroutine(Jump());
		}
		if(i == 3){
			StartCoroutine(Beer());
		}
		yield break;
	}
	
	public IEnumerator Beer(){
		corpo2.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		corpo3.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		corpo4.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		corpo5.SetActive(true);
		// Yields 0, 1 or 2, so the height becomes 0.75, 1.75 or 2.75.
		destinoCorpo = Random.Range(0,3);
		destinoCorpo += 0.75f;
		destinoX = Random.Range(minimoX,maximoX);
		yield return new WaitForSeconds(0.9f);
		
		// Up to ten throws 0.9 s apart; the loop ends early if the component is disabled, and
		// NextAttack still starts afterward.
		for(i = 0; i<10 && enabled;){
			Instantiate(cerveja1, corpo.transform.position, Quaternion.Euler(Vector3.zero));
			yield return new WaitForSeconds(0.9f);
			i++;
			// Later heights are only 0.75 or 1.75; X changes on every second throw and the head
			// spins on every third (i = 3, 6, 9).
			destinoCorpo = Random.Range(0,2);
			destinoCorpo += 0.75f;
			if(i % 2 == 0){
				destinoX = Random.Range(minimoX,maximoX);
			}
			if(i % 3 == 0){
				StartCoroutine(HeadSpin());
			}
		}
		
		// Retreats toward the right bound: maximoX, maximoX - 1 or maximoX - 2.
		destinoX = maximoX - Random.Range(0,3);
		destinoCorpo = 3;
		corpo5.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		corpo4.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		corpo3.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		corpo2.SetActive(false);
		
		
		StartCoroutine(NextAttack());
	}
	
	public IEnumerator Fire(){
		// Each round shows the mouth, fires three fireballs with leftward forces of 500, 150 and
		// 200 spaced 0.15 s apart, then hides the mouth and pauses 0.8 s.
		for(i = 0; i < 10 && enabled;){
			GameObject.Find("BenderFireMouth").renderer.enabled = true;
			yield return new WaitForSeconds(0.2f);
			fireFogoAtual = (GameObject)Instantiate(fireFogo, GameObject.Find("BenderFireTurret").transform.position, Quaternion.Euler(Vector3.zero));
			fireFogoAtual.rigidbody.AddForce(new Vector3(-500,0,0));
			// Moves each fireball 3 units toward negative z from where it spawned at the turret.
			fireFogoAtual.transform.position = new Vector3(fireFogoAtual.transform.position.x, fireFogoAtual.transform.position.y, fireFogoAtual.transform.position.z-3);
			yield return new WaitForSeconds(0.15f);
			fireFogoAtual = (GameObject)Instantiate(fireFogo, GameObject.Find("BenderFireTurret").transform.position, Quaternion.Euler(Vector3.zero));
			fireFogoAtual.rigidbody.AddForce(new Vector3(-150,0,0));
			fireFogoAtual.transform.position = new Vector3(fireFogoAtual.transform.position.x, fireFogoAtual.transform.position.y, fireFogoAtual.transform.position.z-3);
			yield return new WaitForSeconds(0.15f);
			fireFogoAtual = (GameObject)Instantiate(fireFogo, GameObject.Find("BenderFireTurret").transform.position, Quaternion.Euler(Vector3.zero));
			fireFogoAtual.rigidbody.AddForce(new Vector3(-200,0,0));
			fireFogoAtual.transform.position = new Vector3(fireFogoAtual.transform.position.x, fireFogoAtual.transform.position.y, fireFogoAtual.transform.position.z-3);
			yield return new WaitForSeconds(0.15f);
			GameObject.Find("BenderFireMouth").renderer.enabled = false;
			i++;
			destinoCorpo = Random.Range(0,2);
			destinoCorpo += 0.75f;
			if(i % 2 == 0){
				destinoX = Random.Range(minimoX,maximoX);
			}
			if(i % 3 == 0){
				StartCoroutine(HeadSpin());
			}
			yield return new WaitForSeconds(0.8f);
		}
		
		StartCoroutine(NextAttack());
	}
	
	public void Update(){
		
		if(detectarMorte == false){
			// MoveTowards never overshoots; at 4 units per second, a 2-unit change in height takes
			// 0.5 s.
			corpo.transform.localPosition = new Vector3(corpo.transform.localPosition.x, Mathf.MoveTowards(corpo.transform.localPosition.y, destinoCorpo, Time.deltaTime*4), corpo.transform.localPosition.z);
			transform.localPosition = new Vector3(Mathf.MoveTowards(transform.localPosition.x, destinoX, Time.deltaTime*4), transform.localPosition.y, transform.localPosition.z);
	    }
	}
	
	/// <summary>
	/// Two jumps onto the player plus a final one to local x 5, with the body stacked up and a beer
	/// thrown before and after each jump.
	/// </summary>
	public IEnumerator JumpBeer(){
		// The cast truncates toward zero, so local x 2.7 gives a target of 2; after the jump,
		// Update eases back to this value from x 5.
		destinoX = (int)transform.localPosition.x;
		destinoCorpo = 3;
		yield return new WaitForSeconds(1f);
		// Stops Update's easing so the direct position writes below are not pulled back toward
		// destinoX.
		detectarMorte = true;
		corpo2.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		corpo3.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		corpo4.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		corpo5.SetActive(true);
		for(i = 0; i<2; i++){
			animation.Play();
			Instantiate(cerveja1, corpo.transform.position, Quaternion.Euler(Vector3.zero));
			yield return new WaitForSeconds(1f);
			if(GameObject.FindWithTag("Player") != null){
			// Snaps to the player's world x and keeps y and z; skipped if no object is tagged
			// Player.
			transform.position = new Vector3(GameObject.FindWithTag("Player").transform.position.x, transform.position.y, transform.position.z);
			}
			Instantiate(cerveja1, corpo.transform.position, Quaternion.Euler(Vector3.zero));
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(HeadSpin());
			yield return new WaitForSeconds(0.5f);
		}
		Instantiate(cerveja1, corpo.transform.position, Quaternion.Euler(Vector3.zero));
		animation.Play();
		yield return new WaitForSeconds(1f);
		// The last landing is always at local x 5, wherever the player is.
		transform.localPosition = new Vector3(5, transform.localPosition.y, transform.localPosition.z);
		Instantiate(cerveja1, corpo.transform.position, Quaternion.Euler(Vector3.zero));
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(HeadSpin());
		corpo5.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		corpo4.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		corpo3.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		corpo2.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		animation.Stop();
		// Restores easing before the next attack is chosen.
		detectarMorte = false;
		StartCoroutine(NextAttack());
		
	}
	/// <summary>
	/// Same jump timing as JumpBeer, without stacking the body or throwing beer.
	/// </summary>
	public IEnumerator Jump(){
		destinoX = (int)transform.localPosition.x;
		destinoCorpo = 3;
		yield return new WaitForSeconds(1f);
		detectarMorte = true;
		for(i = 0; i<2; i++){
			animation.Play();
			yield return new WaitForSeconds(1f);
			if(GameObject.FindWithTag("Player") != null){
			transform.position = new Vector3(GameObject.FindWithTag("Player").transform.position.x, transform.position.y, transform.position.z);
			}
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(HeadSpin());
			yield return new WaitForSeconds(0.5f);
		}
		animation.Play();
		yield return new WaitForSeconds(1f);
		transform.localPosition = new Vector3(5, transform.localPosition.y, transform.localPosition.z);
		
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(HeadSpin());
		yield return new WaitForSeconds(0.5f);
		animation.Stop();
		detectarMorte = false;
		StartCoroutine(NextAttack());
	}
	
	public IEnumerator HeadSpin(){
		// Calls made while i2 is nonzero return at once.
		if(i2 == 0){
		for(i2 = 0; i2 < 9; i2++){
			
			// U offset steps by 0.125, from 0.375 at i2 = 0 to 1.375 at i2 = 8, one step every 0.1
			// s.
			GameObject.Find("BenderHead").renderer.material.SetTextureOffset("_MainTex", new Vector2((i2 * 0.125f) + 0.375f, 0));
			yield return new WaitForSeconds(0.1f);
		}
		i2 = 0;
		}
	}
	
	/// <summary>
	/// Takes no arguments and only sets the static NewCameraMovement.shake flag; nothing in this
	/// class calls it or clears the flag.
	/// </summary>
	public void ShakeCam(){
		NewCameraMovement.shake = true;
	}
}
