/*
 * Runs the level exit as one Start coroutine. Every 0.15 seconds it looks for the "Player"-tagged
 * object and waits until it is on layer 9, not moving vertically and alive. It then freezes the
 * player's controls and shows its idle texture. Next it removes the player's sprite, or the three
 * robot objects when the player is named "RoboMontaria". This object appears at the player's
 * position, and after the sounds and waits, the next scene is loaded based on the flags.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class sairFase : MonoBehaviour {

	[HideInInspector]
	public GameObject player;
	[HideInInspector]
	public bool parou;
	[HideInInspector]
	public bool robo;
	public bool teleporteMenteDidi;
	public bool faseFinal;
	public bool emergencia2;
	public string proximaFase;
	[HideInInspector]
	public bool spriteDestroyed;
	[HideInInspector]
	public int i;
	public AudioClip exitSound;
	public AudioClip exitSound2;
	public bool naoTocarSom;

	public IEnumerator Start (){
		transform.GetChild(0).renderer.enabled = true;
		while (true) {
			yield return new WaitForSeconds( 0.15f);
			if (GameObject.FindWithTag("Player") != null) {
				player = GameObject.FindWithTag("Player");
				if (player.name == "RoboMontaria") {
					robo = true;
				} else {
					robo = false;
				}
				// ArmaBeto is muted on every poll in which a player exists, even before the exit
				// conditions hold.
				if (GameObject.Find("ArmaBeto") != null) {
					GameObject.Find("ArmaBeto").audio.volume = 0;
				}
				if (player.layer == 9) {
					// These two checks short-circuit so that only the active controller's deltaY
					// must be 0: PlayerController when robo is false, RoboMontariaController when
					// it is true.
					if (robo || (player.GetComponent(typeof (PlayerController)) as PlayerController).deltaY == 0) {
						if (!robo || (player.GetComponent(typeof (RoboMontariaController)) as RoboMontariaController).deltaY == 0) {
							if (!((player.GetComponent(typeof (killPlayer)) as killPlayer).health <= 0)){
								// Both the static stop flag and the component's enabled state are
								// set.
								PlayerController.stop = true;
								(player.GetComponent(typeof (PlayerController)) as PlayerController).enabled = false;
								(player.GetComponent(typeof (PlayerController)) as PlayerController).deltaX = 0;
								if (!robo){
									(player.GetComponent(typeof (ChangeCharacter)) as ChangeCharacter).cantChange = true;
									(player.GetComponent(typeof (ChangeCharacter)) as ChangeCharacter).enabled = false;
								}
								AimControl.canShoot = false;
								(player.GetComponent(typeof (AimControl)) as AimControl).enabled = false;
								SpriteAnimation.check = true;
								if (!robo){
									for (i = 0; i < player.transform.childCount; i++) {
										if (player.transform.GetChild(i).gameObject.name == "Sprite"){
											(player.transform.GetChild(i).GetComponent(typeof (SpriteAnimation)) as SpriteAnimation).enabled = false;
											player.transform.GetChild(i).renderer.material = (player.transform.GetChild(i).GetComponent(typeof (SpriteAnimation)) as SpriteAnimation).idleTex;
											var idleOffset = new Vector2(0, 0.75f);
											player.transform.GetChild(i).renderer.material.SetTextureOffset("_MainTex", idleOffset);
											break;
										}
									}
								}
								parou = true;
								// With teleporteMenteDidi there is no wait and audio.Play is not
								// called. Otherwise it waits 1.5 seconds, plays, then waits 5 more
								// seconds unless naoTocarSom is set.
								if (!teleporteMenteDidi){
									yield return new WaitForSeconds( 1.5f);
									audio.Play();
									if (!naoTocarSom){
										yield return new WaitForSeconds( 5);
									}
								}
								// This break, reached only when every condition holds, is the sole
								// exit from the polling loop.
								break;
							}
						}
					}
				}
			}
		}
		// Only the first child named "Sprite" is destroyed. If there is none, this object stays
		// hidden and Move is not enabled.
		if (!robo){
			for (i = 0; i < player.transform.childCount; i++) {
				if (player.transform.GetChild(i).gameObject.name == "Sprite") {
					Destroy(player.transform.GetChild(i).gameObject);
					renderer.enabled = true;
					transform.position = player.transform.position;
					(GetComponent(typeof (Move)) as Move).enabled = true;
					break;
				}
			}
		} else {
			Destroy(GameObject.Find("Afonsorobo"));
			Destroy(GameObject.Find("Didirobo"));
			Destroy(GameObject.Find("Betorobo"));
			renderer.enabled = true;
			transform.position = player.transform.position;
			(GetComponent(typeof (Move)) as Move).enabled = true;
		}
		audio.PlayOneShot(exitSound);
		audio.PlayOneShot(exitSound2);
		spriteDestroyed = true;
		// Move runs for one second, then BordaTravada takes over.
		yield return new WaitForSeconds( 1);
		(GetComponent(typeof (Move)) as Move).enabled = false;
		(GetComponent(typeof (BordaTravada)) as BordaTravada).enabled = true;
		yield return new WaitForSeconds( 5);
		// Flags are tested in order: teleporteMenteDidi, then the current scene name, then
		// faseFinal, then emergencia2; "SaveGame" is the fallback.
		if (teleporteMenteDidi) {
			// These statics keep their values across scene loads, so they are reset before
			// MenteDoDidi is loaded.
			RealCheckPoint.checkNumber = 0;
			RoboMontariaVazio.montou = false;
			ChangeCharacter.characterArray = new System.Collections.Generic.List<GameObject>();
			ChangeCharacter.deadCharacterArray = new System.Collections.Generic.List<GameObject>();
			AimControl.sinal = 0;
			Application.LoadLevel("MenteDoDidi");
		} else if (Application.loadedLevelName == "IntroLevelFinal2") {
			Application.LoadLevel("Creuza1");
		} else if (faseFinal) {
			Application.LoadLevel(proximaFase);
			MapaFasesFinais.numeroFaseFinal++;
		} else if (emergencia2) {
			Application.LoadLevel(proximaFase);
		} else {
			Application.LoadLevel("SaveGame");
		}
	}

}
