/*
 * Runs a boss intro and attack cycle. On start it freezes the player by zeroing movement and
 * disabling the collider, character change and shooting. FimPrimeiraAnimacao lifts all of those,
 * shows the boss bar and after 1.2 seconds calls NextAttack. NextAttack plays one of three attack
 * clips at random, while OpenHatch and CloseHatch play a sound and step the body through four
 * sprites in opposite orders.
 */
using UnityEngine;
using System.Collections;

public class MegaZord : MonoBehaviour {

	[HideInInspector]
	public GameObject player;
	public GameObject bossBar;
	public Sprite[] bodySprites;
	public SpriteRenderer bodySpriteComponent;
	public AnimationClip attack1, attack2, attack3;
	public AudioClip hatchOpenSound;
	[HideInInspector]
	public int randomNum;

	// Use this for initialization
	public virtual void  Start (){
		// The player must be present here, since every later method uses this cached reference.
		player = GameObject.FindWithTag("Player");
		((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
		PlayerController.stop = true;
		player.collider.enabled = false;
		((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;
		AimControl.canShoot = false;
	}

	public virtual IEnumerator FimPrimeiraAnimacao (){
		bossBar.SetActive(true);
		((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
		PlayerController.stop = false;
		player.collider.enabled = true;
		((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = false;
		AimControl.canShoot = true;
		yield return new WaitForSeconds(1.2f);
		NextAttack ();
	}

	public virtual IEnumerator OpenHatch (){
		audio.PlayOneShot (hatchOpenSound);
		// bodySprites needs at least four entries; each frame shows for 0.1 seconds, so the hatch
		// takes 0.4 seconds.
		bodySpriteComponent.sprite = bodySprites[0];
		yield return new WaitForSeconds (0.1f);
		bodySpriteComponent.sprite = bodySprites[1];
		yield return new WaitForSeconds (0.1f);
		bodySpriteComponent.sprite = bodySprites[2];
		yield return new WaitForSeconds (0.1f);
		bodySpriteComponent.sprite = bodySprites[3];
		yield return new WaitForSeconds (0.1f);
	}

	public virtual void  NextAttack (){
		animation.Stop ();
		// Integer range 0 to 2 maps one-to-one onto attack1, attack2 and attack3.
		randomNum = Random.Range (0, 3);
		if (randomNum == 0)
			animation.clip = attack1;
		if (randomNum == 1)
			animation.clip = attack2;
		if (randomNum == 2)
			animation.clip = attack3;
		animation.Play ();
	}

	public virtual IEnumerator CloseHatch (){
		audio.PlayOneShot (hatchOpenSound);
		bodySpriteComponent.sprite = bodySprites[3];
		yield return new WaitForSeconds (0.1f);
		bodySpriteComponent.sprite = bodySprites[2];
		yield return new WaitForSeconds (0.1f);
		bodySpriteComponent.sprite = bodySprites[1];
		yield return new WaitForSeconds (0.1f);
		bodySpriteComponent.sprite = bodySprites[0];
		yield return new WaitForSeconds (0.1f);
	}
}
