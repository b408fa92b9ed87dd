/*
 * Runs a boss enemy as a chain of coroutines: after one second, Start begins a death check on head
 * and the first attack. NextAttack either retreats or picks one of three moves, and each move
 * restarts NextAttack when it ends; Jump leaves that restart to Update, which applies gravity
 * until landing. Update moves the boss and its spike object by deltaX, which the moves set and
 * clear. When head is gone, CheckForHead disables the component, which ends the chain at its next
 * enabled check, and plays the death sequence before unlocking the level exit.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class wallE : MonoBehaviour {

	/// <summary>
	/// Shown during Chupar and destroyed on death.
	/// </summary>
	public GameObject particulas;
    /// <summary>
    /// Its Y scale is ramped 10, 20, 30 before Atirar and Chupar and back to 0 after them.
    /// </summary>
    public GameObject preto;
	public GameObject caixa;
	public GameObject meusEspinhos;
    public GameObject explosao;
	/// <summary>
	/// Index of the character in CharacterStats.bossPassword that is set to "1" on death.
	/// </summary>
	public int myNumber;
	
	[HideInInspector]public GameObject player;
	
	[HideInInspector]public GameObject caixaAtual;

    /// <summary>
    /// Fixed spawn point for Chupar boxes; Atirar spawns relative to the boss instead.
    /// </summary>
    public Vector3 caixaSpam;
	
	public GameObject head;

    public GameObject particulasExplosao;

	[HideInInspector]public int voltas;

	/// <summary>
	/// Holds the attack choice in NextAttack, then the loop limit inside Atirar and Chupar.
	/// </summary>
	[HideInInspector]public int randomNum;

	/// <summary>
	/// Velocities in units per second, applied by Update with Time.deltaTime.
	/// </summary>
	[HideInInspector]public float deltaY;
	[HideInInspector]public float deltaX;

	[HideInInspector]public bool jumping;
	
	//Start is called before the first frame update
	public virtual IEnumerator Start () {
			
		yield return new WaitForSeconds(1);
		StartCoroutine(CheckForHead());
		StartCoroutine(NextAttack());
	}

		
	/// <summary>
	/// Polls every 0.4 s and keeps running after the component is disabled, since disabling a
	/// MonoBehaviour does not stop its coroutines.
	/// </summary>
	public virtual IEnumerator CheckForHead(){//só para ver se morreu :)
		while (true){
		yield return new WaitForSeconds(0.4f);
		if (head.gameObject == null){
			// Stops Update, so movement and jump landing halt, and makes NextAttack and the attack
			// loops exit.
			enabled = false;
			
			GameObject.Find("MainCharacters").transform.parent = null;
						
			DestroyGameObjectsWithLayer(17);
			
			GameObject.Find("MainCharacters").transform.parent = null;
			
			// Freezes the player and blocks character changes and shooting for the rest of the
			// scene.
			if (GameObject.FindWithTag("Player") != null){
				player = GameObject.FindWithTag("Player");
				player.GetComponent<PlayerController>().deltaX = 0;
				PlayerController.stop = true;
				player.collider.enabled = false;
				player.GetComponent<ChangeCharacter>().cantChange = true;
				AimControl.canShoot = false;
			}

			Destroy(GameObject.Find("BossMusic"));
			Destroy(GameObject.Find("BoulderCaller"));
			Destroy(GameObject.Find("BossBar"));
			
			animation.Stop();
			Destroy(particulas);
			
			PlayerController.especialMov = false;
			PlayerController.especialMovDireita = false;
			
			GetComponent<Move>().enabled = true;
			
			// WaitForSeconds uses scaled time, so 0.3 s at timeScale 0.1 lasts about 3 real
			// seconds of slow motion.
			Time.timeScale = 0.1f;
			yield return new WaitForSeconds(0.3f);
			
			Time.timeScale = 1;
			GetComponent<SoundCombo>().enabled = true;
			GameObject.Find("CameraOrto").GetComponent<Shake>().enabled = true;
			particulasExplosao.SetActive(true);
			transform.position = new Vector3(transform.position.x, transform.position.y, 10);
			yield return new WaitForSeconds(11);
			GetComponent<SoundCombo>().enabled = false;
			GameObject.Find("CameraOrto").GetComponent<Shake>().enabled = false;

			GameObject.Find("SairFase").GetComponent<sairFase>().enabled = true;
				
			// Overwrites one character: "0000" with myNumber 2 becomes "0010". myNumber must be a
			// valid index or Remove throws.
			CharacterStats.bossPassword = CharacterStats.bossPassword.Remove(myNumber, 1);
			CharacterStats.bossPassword = CharacterStats.bossPassword.Insert(myNumber, "1");

			Destroy(gameObject);
			}
		}
	}
	
	

	
	public virtual IEnumerator NextAttack(){
	yield return new WaitForSeconds(0.3f);
		// Ends the chain once CheckForHead has disabled the component.
		if (!enabled){ 
			yield break;
		}

		// && binds tighter than ||, so this is x < 6, or a player exists and is to the right.
		if (transform.localPosition.x < 6 || GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("Player").transform.position.x > transform.position.x){
			StartCoroutine(GoBack());
		}
		else{
			// The upper bound is exclusive, giving 0, 1 or 2, so every value hits a branch.
			randomNum = UnityEngine.Random.Range(0, 3);

			if (randomNum == 0){
				StartCoroutine(Chupar());
			}

			else if (randomNum == 1){
				// Not a coroutine; Update starts NextAttack on landing.
				Jump();
			}

			else if (randomNum == 2){
				StartCoroutine(Atirar());
			}
		}
		

	}

	public virtual IEnumerator Atirar(){
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 10, preto.transform.localScale.z);
		yield return new WaitForSeconds(0.2f);
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 20, preto.transform.localScale.z);
		yield return new WaitForSeconds(0.2f);
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 30, preto.transform.localScale.z);

		deltaX = -0.4f;

		// Yields 2 to 6. The break test runs after each wait, so with no early exit randomNum 2
		// spawns boxes at voltas 0 to 3, four in all.
		randomNum = UnityEngine.Random.Range(2, 7);
		voltas = 0;
		for (; enabled; voltas++){

		// Spawned 3 units left of the boss and sent left at 9 units per second.
		caixaAtual = Instantiate(caixa, transform.position + new Vector3(-3, -0.2f), Quaternion.Euler(Vector3.zero)) as GameObject;
		caixaAtual.GetComponent<Move>().movement.x = -9;

		yield return new WaitForSeconds(2);

		if (voltas > randomNum || GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("Player").transform.position.x > transform.position.x){
			break;
		}

		}
		deltaX = 0;

		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 20, preto.transform.localScale.z);
		yield return new WaitForSeconds(0.2f);
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 10, preto.transform.localScale.z);
		yield return new WaitForSeconds(0.2f);
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 0, preto.transform.localScale.z);

		StartCoroutine(NextAttack());
	
	}

	/// <summary>
	/// Like Atirar, but sets the PlayerController flags for the whole move and sends boxes right
	/// from caixaSpam.
	/// </summary>
	public virtual IEnumerator Chupar(){	
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 10, preto.transform.localScale.z);
		yield return new WaitForSeconds(0.2f);
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 20, preto.transform.localScale.z);
		yield return new WaitForSeconds(0.2f);
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 30, preto.transform.localScale.z);
		particulas.SetActive(true);
		yield return new WaitForSeconds(0.3f);

		deltaX = -0.4f;

		PlayerController.especialMov = true;
		PlayerController.especialMovDireita = true;

		randomNum = UnityEngine.Random.Range(2, 7);
		voltas = 0;
		for (; enabled; voltas++){ //parece errado, mas lembre que -0.5 é p esquerda

		caixaAtual = Instantiate(caixa, caixaSpam, Quaternion.Euler(Vector3.zero)) as GameObject;
		caixaAtual.GetComponent<Move>().movement.x = 7;

		yield return new WaitForSeconds(2);

		if (voltas > randomNum || GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("Player").transform.position.x > transform.position.x){
			break;
		}
		}

		// Extra pause before the particles and player flags are cleared.
		yield return new WaitForSeconds(2);

		particulas.SetActive(false);
		deltaX = 0;

		PlayerController.especialMov = false;
		PlayerController.especialMovDireita = false;

		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 20, preto.transform.localScale.z);
		yield return new WaitForSeconds(0.2f);
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 10, preto.transform.localScale.z);
		yield return new WaitForSeconds(0.2f);
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 0, preto.transform.localScale.z);

		StartCoroutine(NextAttack());
	}


	public virtual IEnumerator GoBack(){
		deltaX = 5;	
		// Checked only every 0.3 s, so at 5 units per second the boss can pass 17 by up to about
		// 1.5 units.
		while (transform.localPosition.x < 17){//posição onde descer
		yield return new WaitForSeconds(0.3f);
		}
		deltaX = 0;

	
		StartCoroutine(NextAttack());
	}

	public virtual void Update (){
		if (jumping){
		// Gravity of 15 units/s²: a jump starting at deltaY 8 peaks after about 0.53 s, about 2.1
		// units up.
		deltaY = deltaY - 15 * Time.deltaTime;
		
		transform.position = new Vector3(transform.position.x, transform.position.y + deltaY * Time.deltaTime, transform.position.z);
		
		// Landing clamps to -0.35, stops horizontal drift, shakes the camera and resumes the
		// chain; clearing jumping first makes this run once per jump.
		if (transform.localPosition.y < -0.35f){
			deltaY = 0;
            transform.localPosition = new Vector3(transform.localPosition.x, -0.35f, transform.localPosition.z);
			deltaX = 0;
			
			NewCameraMovement.shake = true;
			
			jumping = false;
			StartCoroutine(NextAttack());
			}
		}
		
		if (deltaX != 0){	
        transform.position = new Vector3(transform.position.x + deltaX * Time.deltaTime, transform.position.y, transform.position.z);
        // Moves the spikes by the same amount so they keep their offset from the boss.
        meusEspinhos.transform.position = new Vector3(meusEspinhos.transform.position.x + deltaX * Time.deltaTime, meusEspinhos.transform.position.y, meusEspinhos.transform.position.z);
		}
	}

	public virtual void Jump(){
		jumping = true;
		deltaY = 8;
		// Leftward by default; LookPlayer flips it toward a player on the right.
		deltaX = -3;
		LookPlayer();
	}

	public virtual void LookPlayer(){
		if (GameObject.FindWithTag("Player") != null){
		if (GameObject.FindWithTag("Player").transform.position.x > transform.position.x){
			deltaX = -deltaX;
		}
		}
	}
	
	public virtual GameObject[] DestroyGameObjectsWithLayer(int layer) {//explosão
		// FindObjectsOfType returns only active objects, so inactive ones on the layer survive.
		GameObject[] uselessGameObjects = (GameObject[]) FindObjectsOfType(typeof(GameObject));
		List<GameObject> gameObjects = new List<GameObject>();

		for(int i = 0; i < uselessGameObjects.Length; i++){
		if (uselessGameObjects[i].layer == layer){
			// Each matching object is replaced by an explosao at its position.
			Instantiate(explosao, uselessGameObjects[i].transform.position, Quaternion.Euler(Vector3.zero));
			Destroy(uselessGameObjects[i]);
			}
		}
		
		return gameObjects.Count == 0 ? null : gameObjects.ToArray();
	}
}
