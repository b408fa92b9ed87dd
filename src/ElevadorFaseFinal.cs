/*
 * Runs the final-stage elevator ride. A collision starts CheckPlayer, which polls until the
 * player's vertical motion stops and then hands over to PlataformaSeMove. That coroutine locks
 * player input and raises the platform. It fades the screen and music out, swaps the old scenery
 * for the boss section aligned to the camera, fades back in, plays the intro cutscene once and
 * starts the boss fight. Update eases the camera while adjustCamera is set.
 */
using UnityEngine;
using System.Collections;

public class ElevadorFaseFinal : MonoBehaviour {
	[HideInInspector]
	public GameObject player;
	public GameObject plataforma;

	public SpriteRenderer fade1;
	public SpriteRenderer fade2;

	public GameObject finalBossSection;
	[HideInInspector]
	public float cameraDestiny;
	[HideInInspector]
	public float cameraDestinyX;
	[HideInInspector]
	public Transform cameraTransform;
	[HideInInspector]
	public bool adjustCamera;

	public SpriteRenderer escondeCreuza;

	public GameObject text1;
	public GameObject text2;

	public GameObject[] lambda;
	public GameObject naves;

	public GameObject thunder;
	public GameObject viloesCutscene;
	public GameObject dialogos;
	public GameObject ultimoDialogo;

	public GameObject controladorViloes;
	/// <summary>
	/// Static, so it outlives this object; once set, later rides skip the texts, lambda reveal and
	/// villain dialogue.
	/// </summary>
	public static bool cutsceneFinalBoss;
	public AudioClip thunderSound;

	void Start () 
	{
		cameraTransform = GameObject.Find("CameraOrto").transform;
	}

	void Update () {
		if(adjustCamera)
		{

			Vector3 cameraPosition = cameraTransform.position;
			// Each axis eases separately at 3 units per second; a camera 6 units from
			// cameraDestiny needs 2 s, within the 2.5 s adjustCamera stays on.
			cameraPosition.y = Mathf.MoveTowards(cameraPosition.y,cameraDestiny,3 * Time.deltaTime);
			cameraTransform.position = cameraPosition;

			cameraPosition = cameraTransform.position;
			cameraPosition.x = Mathf.MoveTowards(cameraPosition.x,cameraDestinyX,3 * Time.deltaTime);
			cameraTransform.position = cameraPosition;

		}	

			// Page Up lifts the player 10 units, only while the player is below y = 80, at any
			// time, not just during the ride.
			if(Input.GetKeyDown("page up"))
			if(GameObject.FindWithTag("Player").transform.position.y < 80)
			{
			Vector3 playerPosition = GameObject.FindWithTag("Player").transform.position;
			playerPosition.y += 10;
			GameObject.FindWithTag("Player").transform.position = playerPosition;
			}

	}

	void OnCollisionEnter(){
		// Any contact starts the polling; the contact is not filtered to the player, and
		// CheckPlayer looks the player up by tag.
		StartCoroutine("CheckPlayer");
	}


	void OnCollisionExit(){
		// Ends the polling if the contact ends before the player settles.
		StopCoroutine("CheckPlayer");
	}

	IEnumerator CheckPlayer(){
		player = GameObject.FindWithTag("Player");
		while(true)
		{
		yield return new WaitForSeconds(0.4f);
		// A disabled collider means the sequence already started, so a leftover poll ends here.
		if(!collider.enabled)
			break;
		// Zero deltaY is taken as the player resting on the platform; disabling the collider first
		// keeps later contacts from starting a second sequence.
		if(player.GetComponent<PlayerController>().deltaY == 0)
			{
			collider.enabled = false;
			StartCoroutine(PlataformaSeMove());
			break;
			}
		}
	}

	IEnumerator PlataformaSeMove(){
		Color color;
		Vector3 scale;
		Vector3 position;

		//O player pode andar mas nao trocar personagem
		player.GetComponent<PlayerController>().deltaX = 0;
		// These locks stay on for the whole coroutine and are released only at its end.
		PlayerController.stop = true;
		player.collider.enabled = false;
		player.GetComponent<ChangeCharacter>().cantChange = true;
		AimControl.canShoot = false;



		// Enabling MoveUntil sets the platform moving; this coroutine later waits for it to reach
		// y = 128.
		plataforma.GetComponent<MoveUntil>().enabled = true;
		yield return new WaitForSeconds(4);
		//Primeiro esconde tudo até n conseguir mais ver(override panels)
		fade1.gameObject.SetActive(true);
		fade2.gameObject.SetActive(true);
		// Steps of 0.333, 0.333 and 0.4, 0.2 s apart, add about 1.07 to alpha, so a transparent
		// panel ends opaque; the fade back subtracts the same amounts.
		color = fade1.color;
		color.a += 0.333f;
		fade1.color = color;
		// Four cuts of 0.25 take 1.0 off the HUD music volume, silencing a track that started at
		// full volume.
		GameObject.Find("HUD").audio.volume -= 0.25f;

		yield return new WaitForSeconds(0.2f);
		
		GameObject.Find("HUD").audio.volume -= 0.25f;
		color = fade1.color;
		color.a += 0.333f;
		fade1.color = color;


		yield return new WaitForSeconds(0.2f);
		
		GameObject.Find("HUD").audio.volume -= 0.25f;
		color = fade1.color;
		color.a += 0.4f;
		fade1.color = color;

		yield return new WaitForSeconds(0.2f);

		GameObject.Find("HUD").audio.volume -= 0.25f;

		yield return new WaitForSeconds(4);
		
		// fade2 darkens with the same three steps 4 s later, stacking a second panel over the
		// first.
		color = fade2.color;
		color.a += 0.333f;
		fade2.color = color;


		yield return new WaitForSeconds(0.2f);
		
		color = fade2.color;
		color.a += 0.333f;
		fade2.color = color;
		
		
		yield return new WaitForSeconds(0.2f);
		
		color = fade2.color;
		color.a += 0.4f;
		fade2.color = color;

		yield return new WaitForSeconds(0.2f);
		
		//Espere a plataforma chegar na altura
		while(true)
		{
			// Polled every 0.4 s; the 0.05 tolerance accepts a platform stopping near, not exactly
			// at, 128.
			if(Mathf.Abs(plataforma.transform.position.y - 128) <= 0.05f)
			break;

			yield return new WaitForSeconds(0.4f);
		}

		adjustCamera = true;
		// Destinations are read once from the player's current position; Update eases toward them
		// while adjustCamera is true.
		cameraDestiny = player.transform.position.y + 3.2f;
		cameraDestinyX = player.transform.position.x + 5;
		scale = player.transform.localScale;
		scale.z = 1;
		player.transform.localScale = scale;
		cameraTransform.gameObject.GetComponent<NewCameraMovement>().moveVertical = false;
		// The earlier scenery is removed while both fade panels cover the screen.
		Destroy(GameObject.Find("FundoCenario"));
		Destroy(GameObject.Find("CeuFundo"));
		Destroy(GameObject.Find("LevelSection1"));
		

		yield return new WaitForSeconds(2.5f);

		adjustCamera = false;
		plataforma.collider.enabled = false;
		finalBossSection.SetActive(true);


		position = finalBossSection.transform.position;
		// The boss section is placed against where the camera ended: 2.5 units below and 0.5 to
		// the right of it.
		position.y = cameraTransform.position.y - 2.5f;
		finalBossSection.transform.position = position;
		position = finalBossSection.transform.position;
		position.x = cameraTransform.position.x + 0.5f;
		finalBossSection.transform.position = position;

		yield return new WaitForSeconds(0.2f);

		//Destroi plataforma e mura tudo
		this.transform.parent = null;
		// Because this object was detached just before, destroying the platform's parent and its
		// children leaves this object and its running coroutine intact.
		Destroy(plataforma.transform.parent.gameObject);
		// Both panels fade out together, reversing the 0.333, 0.333 and 0.4 steps.
		color = fade1.color;
		color.a -= 0.333f;
		fade1.color = color;
		color = fade2.color;
		color.a -= 0.333f;
		fade2.color = color;

		yield return new WaitForSeconds(0.2f);

		color = fade1.color;
		color.a -= 0.333f;
		fade1.color = color;
		color = fade2.color;
		color.a -= 0.333f;
		fade2.color = color;
		
		
		yield return new WaitForSeconds(0.2f);
		
		color = fade1.color;
		color.a -= 0.4f;
		fade1.color = color;
		color = fade2.color;
		color.a -= 0.4f;
		fade2.color = color;

		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(2);

		// After a further 2.2 s, escondeCreuza fades out with the same three steps.
		color = escondeCreuza.color;
		color.a -= 0.333f;
		escondeCreuza.color = color;
		
		
		yield return new WaitForSeconds(0.2f);
		
		color = escondeCreuza.color;
		color.a -= 0.333f;
		escondeCreuza.color = color;
		
		
		yield return new WaitForSeconds(0.2f);
		
		color = escondeCreuza.color;
		color.a -= 0.4f;
		escondeCreuza.color = color;

		yield return new WaitForSeconds(0.2f);
		// The flag is set before the cutscene runs, so it plays only while the static flag is
		// still false.
		if(!cutsceneFinalBoss)
		{
		cutsceneFinalBoss = true;
		text1.SetActive(true);
		while(true)
		{
		// Nothing here destroys text1; the wait ends when something else destroys it, which
		// Unity's null comparison reports as null.
		if(text1 == null)
			break;
		yield return new WaitForSeconds(0.3f);
		}
		// The three lambda objects appear 0.5 s apart.
		lambda[0].SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		lambda[1].SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		lambda[2].SetActive(true);

		yield return new WaitForSeconds(0.5f);
		text2.SetActive(true);
		while(true)
		{
		if(text2 == null)
			break;
		yield return new WaitForSeconds(0.3f);
		}

		GameObject.Find("AudioCutscene").audio.Play();

		audio.PlayOneShot(thunderSound);
		// Thunder flashes twice, 0.1 s on and 0.1 s off, with one sound.
		thunder.renderer.enabled = true;
		yield return new WaitForSeconds(0.1f);
		thunder.renderer.enabled = false;
		yield return new WaitForSeconds(0.1f);
		thunder.renderer.enabled = true;
		yield return new WaitForSeconds(0.1f);
		thunder.renderer.enabled = false;

		viloesCutscene.SetActive(true);
		dialogos.SetActive(true);

		while(true)
		{
		// Waits, checking every 0.3 s, until the last dialogue object is destroyed.
		if(ultimoDialogo == null)
			break;
		yield return new WaitForSeconds(0.3f);
		}

		}

		// Runs on every ride; forcing the lambdas active also covers rides where the cutscene was
		// skipped.
		audio.PlayOneShot(thunderSound);
		thunder.renderer.enabled = true;
		yield return new WaitForSeconds(0.1f);
		thunder.renderer.enabled = false;
		yield return new WaitForSeconds(0.1f);
		thunder.renderer.enabled = true;
		yield return new WaitForSeconds(0.1f);
		thunder.renderer.enabled = false;

		lambda[0].SetActive(true);
		lambda[1].SetActive(true);
		lambda[2].SetActive(true);

		// Swaps the cutscene track for the boss music.
		GameObject.Find("AudioCutscene").audio.Stop();
			GameObject.Find("BossMusic").audio.Play();

		viloesCutscene.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		// The villain controller starts only after the cutscene villains are hidden and 0.3 s has
		// passed.
		controladorViloes.SetActive(true);

		//O player pode mover, atirar
		player.GetComponent<PlayerController>().deltaX = 0;
		// Releases each lock set at the start of the sequence.
		PlayerController.stop = false;
		player.collider.enabled = true;
		player.GetComponent<ChangeCharacter>().cantChange = false;
		AimControl.canShoot = true;
	}
	
}
