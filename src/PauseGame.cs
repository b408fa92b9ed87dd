/*
 * Pauses and resumes the game through static state. On the pause key or Escape, Update shows the
 * first child menu, enables MainMenu, nearly stops time and mutes the current music, saving its
 * volume in static fields. Instances flagged sairPause or sairJogo act when enabled: one restores
 * that volume and hides the menu hierarchy, the other resets state and loads another scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PauseGame : MonoBehaviour
{
	public bool pauseMapa;
	public bool sairPause;
	public bool sairJogo;
	[NonSerialized]
	public static bool pausou;
	public AudioClip pauseExit;
	[NonSerialized]
	[HideInInspector]
	public static float musicaOriginalVol;
	[NonSerialized]
	[HideInInspector]
	public static GameObject musica;
	public virtual void OnEnable()
	{
		// The behaviour is chosen by inspector flags on each instance, so one pause hierarchy can
		// hold the opener and both exit actions.
		if (sairPause)
		{
			StartCoroutine(Sair());
		}
		if (sairJogo)
		{
			SairJogo();
		}
	}
	
	public virtual void SairJogo()
	{
		AimControl.canShoot = true;
		Time.timeScale = 1;
		((Move) transform.GetChild(0).gameObject.GetComponent(typeof(Move))).enabled = true;
		MainMenu.stopMoving = false;
		PauseGame.pausou = false;
		if (Application.loadedLevelName == "IntroLevelFinal2")
		{
			Application.LoadLevel("MainMenu");
		}
		else
		{
			Application.LoadLevel("SaveGame");
		}
	}
	
	public virtual IEnumerator Sair()
	{
		// Waits one frame first. At timeScale 0.8, the 0.08 wait below is scaled time, so it lasts
		// 0.1 real seconds.
		yield return null;
		AimControl.canShoot = true;
		audio.PlayOneShot(pauseExit);
		Time.timeScale = 0.8f;
		yield return new WaitForSeconds(0.08f);
		PauseGame.musica.audio.volume = PauseGame.musicaOriginalVol;
		MainMenu.stopMoving = false;
		gameObject.SetActive(false);
		PauseGame.pausou = false;
		// Relies on fixed nesting. It hides the ancestor three levels up and turns off MainMenu on
		// the one four levels up.
		transform.parent.parent.parent.gameObject.SetActive(false);
		((MainMenu) transform.parent.parent.parent.parent.gameObject.GetComponent(typeof(MainMenu))).enabled = false;
		((MainMenu) transform.parent.parent.parent.parent.gameObject.GetComponent(typeof(MainMenu))).apertou = false;
		Time.timeScale = 1;
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown(Controles.pausar) || Input.GetKeyDown("escape"))
		{
			// Pausing is allowed if the player isn't stopped, if this is the map pause, or if the
			// player's EscadaMov exists and is enabled.
			if (!PlayerController.stop || pauseMapa || (((EscadaMov) GameObject.FindWithTag("Player").GetComponent(typeof(EscadaMov)) != null) && ((EscadaMov) GameObject.FindWithTag("Player").GetComponent(typeof(EscadaMov))).enabled))
			{
				if (!pausou && !sairPause && GameObject.FindWithTag("Player") != null)
				{
					// Refuses to pause while time is already altered, such as during a slow-motion
					// effect, so the saved state isn't wrong.
					if (Time.timeScale != 1 || PlayerController.myDeltaTime != 0.01666666f)
					{
						return;
					}
					transform.GetChild(0).gameObject.SetActive(true);
					AimControl.canShoot = false;
					if (!pauseMapa && GameObject.Find("ArmaBeto") != null)
					{
						GameObject.Find("ArmaBeto").audio.volume = 0;
					}
					((MainMenu) this.GetComponent(typeof(MainMenu))).enabled = true;
					Time.timeScale = 0.0001f;
					audio.Play();
					if (!pauseMapa)
					{
						// Mutes BossMusic only while it is playing; otherwise the HUD object's
						// audio is treated as the music.
						if (GameObject.Find("BossMusic") == null || !GameObject.Find("BossMusic").audio.isPlaying)
						{
							PauseGame.musica = GameObject.Find("HUD");
						}
						else
						{
							PauseGame.musica = GameObject.Find("BossMusic");
						}
					}
					if (pauseMapa)
					{
						PauseGame.musica = GameObject.Find("Musica");
					}
					PauseGame.musicaOriginalVol = PauseGame.musica.audio.volume;
					PauseGame.musica.audio.volume = 0;
					PauseGame.pausou = true;
				}
			}
		}
	}
}
