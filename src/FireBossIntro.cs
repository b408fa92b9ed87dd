/*
 * Plays the fire boss entrance. It freezes the player's movement, collision, character switching
 * and shooting, then starts the entrance movement and camera shake and shows the boss bar. Finally
 * it returns control, restarts the boss music, activates the boss and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FireBossIntro : MonoBehaviour
{
	public GameObject fireBoss;

	public GameObject bossBar;

	[HideInInspector]
	public GameObject player;

	public virtual IEnumerator Start()
	{
		player = GameObject.FindWithTag("Player");
		((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
		PlayerController.stop = true;
		player.collider.enabled = false;
		((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;
		AimControl.canShoot = false;
		yield return new WaitForSeconds(1);
		yield return new WaitForSeconds(0.5f);
		// Sets the shared CabecaFall life before the boss appears, about 1.5 seconds into the
		// sequence.
		CabecaFall.life = 55;
		((MoveUntil)GetComponent(typeof(MoveUntil))).enabled = true;
		transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(1.85f);
		((NewCameraMovement)GameObject.Find("CameraOrto").GetComponent(typeof(NewCameraMovement))).moveVertical = false;
		NewCameraMovement.shake = true;
		yield return new WaitForSeconds(1.45f);
		bossBar.SetActive(true);
		// The bar appears 0.15 seconds before control returns, about 4.95 seconds after the intro
		// starts.
		yield return new WaitForSeconds(0.15f);
		((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
		PlayerController.stop = false;
		player.collider.enabled = true;
		((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = false;
		AimControl.canShoot = true;
		GameObject.Find("BossMusic").audio.volume = 1f;
		GameObject.Find("BossMusic").audio.Stop();
		GameObject.Find("BossMusic").audio.Play();
		fireBoss.SetActive(true);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Update()
	{
	}
}
