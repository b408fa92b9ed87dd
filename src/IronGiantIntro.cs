/*
 * Plays the boss entrance on a fixed timeline of about 9.5 seconds. The camera shakes, the player
 * is frozen, this object rises, the HUD audio fades, and then control returns and the boss is
 * activated. Start runs every step with timed waits. Update only moves the object toward destino
 * while move is true, until Start destroys it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IronGiantIntro : MonoBehaviour {
	
	public GameObject chefe;

	[HideInInspector]
	public float destino;

	[HideInInspector]
	public float originalCameraY;

	[HideInInspector]
	public float velocidade;

	[HideInInspector]
	public bool move;

	[HideInInspector]
	public GameObject player;

	public GameObject bossBar;
	
	// Use this for initialization
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(2.5f);

		// Saved so the camera's Y can be put back after the Shake component has moved it.
		originalCameraY = GameObject.Find("CameraOrto").transform.position.y;

		(GameObject.Find("CameraOrto").GetComponent(typeof(Shake)) as Shake).enabled = true;

		NewCameraMovement.forceShake = true;

		yield return new WaitForSeconds(1);

		// Frozen until the boss music starts. Movement, collisions, character switching and
		// shooting are all turned off.
		player = GameObject.FindWithTag("Player");
		(player.GetComponent(typeof(PlayerController)) as PlayerController).deltaX = 0;
		PlayerController.stop = true;
		player.collider.enabled = false;
		(player.GetComponent(typeof(ChangeCharacter)) as ChangeCharacter).cantChange = true;
		AimControl.canShoot = false;

		move = true;
		
		destino = 33;
		velocidade = 2.5f;

		yield return new WaitForSeconds(1);

		// Four 0.25 steps one second apart take a volume of 1 down to 0.
		GameObject.Find("HUD").audio.volume = GameObject.Find("HUD").audio.volume - 0.25f;

		yield return new WaitForSeconds(1);

		GameObject.Find("HUD").audio.volume = GameObject.Find("HUD").audio.volume - 0.25f;

		yield return new WaitForSeconds(1);

		GameObject.Find("HUD").audio.volume = GameObject.Find("HUD").audio.volume - 0.25f;

		yield return new WaitForSeconds(1);

		GameObject.Find("HUD").audio.volume = GameObject.Find("HUD").audio.volume - 0.25f;

		yield return new WaitForSeconds(1);

		bossBar.SetActive(true);

		yield return new WaitForSeconds(1);

		GameObject.Find("BossMusic").audio.Play();

		(player.GetComponent(typeof(PlayerController)) as PlayerController).deltaX = 0;
		PlayerController.stop = false;
		player.collider.enabled = true;
		(player.GetComponent(typeof(ChangeCharacter)) as ChangeCharacter).cantChange = false;
		AimControl.canShoot = true;

		(GameObject.Find("CameraOrto").GetComponent(typeof(Shake)) as Shake).enabled = false;
		
		Vector3 cameraPos = GameObject.Find("CameraOrto").transform.position;
		cameraPos.y = originalCameraY;
		GameObject.Find("CameraOrto").transform.position = cameraPos;
		
		NewCameraMovement.forceShake = false;

		chefe.SetActive(true);
		
		// Destroying the object also ends Update, so move is never cleared.
		Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{	
		if(move == true)
		{
			Vector3 position = transform.position;
			// Only Y changes, in world space. At 2.5 units/s for the roughly 6 s before Destroy,
			// the object rises at most 15 units toward 33.
			position.y = Mathf.MoveTowards(transform.position.y, destino, Time.deltaTime * velocidade);
			transform.position = position;
		}
	}
}
