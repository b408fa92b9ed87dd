/*
 * Runs a boss fight. Start freezes the player by zeroing their speed, setting the stop flag,
 * turning off their collider and blocking character changes and shooting. StartMe undoes all of
 * that and shows the boss bar. NextAttack plays one of two attack clips at random. Fire spawns a
 * missile, and Thunder flashes the body before spawning a thunder ball. Check destroys the boss
 * once it has no children left.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Glados : MonoBehaviour {

	public GameObject missle;
	[HideInInspector]
	public int i;
	public Transform turret;
	public GameObject thunderBall;
	public SpriteRenderer myBody;
	public AudioClip chargeAudio;
	public AnimationClip attack1;
	public AnimationClip attack2;
	[HideInInspector]
	public int randomNum;
	[HideInInspector]
	public int previousNum;
	[HideInInspector]
	public int repetido;
	public Transform cabeca;
	public Material flashMaterial;
	public Material spriteMaterial;
	public GameObject bossBar;
	[HideInInspector]
	public GameObject player;

	public void Start () {
		player = GameObject.FindWithTag("Player");
		player.GetComponent<PlayerController>().deltaX = 0;
		PlayerController.stop = true;
		player.collider.enabled = false;
		player.GetComponent<ChangeCharacter>().cantChange = true;
		AimControl.canShoot = false;
		// Starting the coroutine by name lets it be stopped by name. StopAllCoroutines in Check
		// also ends it.
		StartCoroutine ("Check");
	}
	
	public IEnumerator Check () {
	while (true) {
		yield return new WaitForSeconds (0.3f);
		// Polls every 0.3 seconds and removes the boss once it has no child left.
		if (transform.GetChildCount() == 0) {
			animation.Stop();
			StopAllCoroutines();
			Destroy(gameObject);
		}
	
	}
	}
	
	public void StartMe () {
		bossBar.SetActive (true);
		player.GetComponent<PlayerController>().deltaX = 0;
		PlayerController.stop = false;
		player.collider.enabled = true;
		player.GetComponent<ChangeCharacter>().cantChange = false;
		AimControl.canShoot = true;
	}
	
	public void Fire () {
		Instantiate(missle,turret.position+new Vector3(-1.5f,0,0),Quaternion.Euler(Vector3.zero));
	}
	
	public IEnumerator Thunder () {
		// The charge sound plays only while children remain.
		if (transform.GetChildCount() > 0)
			audio.PlayOneShot (chargeAudio);
		// Three flashes of 0.2 seconds each take 0.6 seconds before the thunder ball appears 1
		// unit left of cabeca.
		for (i = 0;i < 3; i++) {
			myBody.material = flashMaterial;
			yield return new WaitForSeconds (0.1f);
			myBody.material = spriteMaterial;
			yield return new WaitForSeconds (0.1f);
		}
Instantiate(thunderBall,cabeca.position+new Vector3(-1,0,0),Quaternion.Euler(Vector3.zero));
	}
	
	public void NextAttack () {
		// The integer overload returns only 0 or 1.
		randomNum = Random.Range (0, 2);
		// repetido is not cleared when the attack changes, so three repeats in total force a
		// switch even if they are not consecutive. For example, from a previous 0 the draws 0, 1,
		// 1, 0, 0 raise it to 1, 2 and then 3, and the last draw is forced to 1.
		if (randomNum == previousNum) {
			repetido = repetido + 1;
		}
		if (repetido == 3) {
			repetido = 0;
			while (randomNum == previousNum)
				randomNum = Random.Range (0, 2);
		}
		previousNum = randomNum;
		animation.Stop();
		if (randomNum == 0)
			animation.clip = attack1;
		if (randomNum == 1)
			animation.clip = attack2;
		animation.Play();
	}
}
