/*
 * Runs a scripted boss fight. At start it freezes the player through static flags and the player's
 * components, holds the opening animation for two seconds, and then plays it. Imobilizar and
 * Desmobilizar set the same player state in opposite directions. NextAttack picks one of four
 * attack clips or the homing-missile coroutine. LookPlayerJump either jumps across or moves on to
 * NextAttack, depending on which way the boss faces compared with the player.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class MetalGearBoss : MonoBehaviour {
	public GameObject bossBar;
	[HideInInspector]
	public int i;
	[HideInInspector]
	public GameObject player;
	
	[HideInInspector]
	public int randomNum;

	public AnimationClip attack1;
	public AnimationClip attack2;
	public AnimationClip attack3;
	public AnimationClip attack4;
	
	public SpriteRenderer cannon;
	public Sprite[]cannonSprites;
	public GameObject missle;
	
	public AudioClip eletricBallAudio1;
	public AudioClip eletricBallAudio2;
	
	public IEnumerator Start (){
		Imobilizar();
		
		// Waits one frame so it can stop whatever the Animation component started. The animation
		// then resumes after 2 seconds.
		yield return null;
		animation.Stop();
		yield return new WaitForSeconds(2);
		animation.Play();
	}
	
	public void Imobilizar (){
		
		// The player is looked up by tag each time. Without a Player-tagged object the call does
		// nothing.
		if(GameObject.FindWithTag("Player") != null){
			player = GameObject.FindWithTag("Player");
			(player.GetComponent(typeof(PlayerController)) as PlayerController).deltaX = 0;
			PlayerController.stop = true;
			player.collider.enabled = false;
			(player.GetComponent(typeof(ChangeCharacter)) as ChangeCharacter).cantChange = true;
			AimControl.canShoot = false;
		}
	}
	
	public void Desmobilizar (){
		if(GameObject.FindWithTag("Player") != null){
			player = GameObject.FindWithTag("Player");
			(player.GetComponent(typeof(PlayerController)) as PlayerController).deltaX = 0;
			PlayerController.stop = false;
			player.collider.enabled = true;
			(player.GetComponent(typeof(ChangeCharacter)) as ChangeCharacter).cantChange = false;
			AimControl.canShoot = true;
		}
	}
	
	public void Shake (){
		NewCameraMovement.shake = true;
	}
	
	public void ActivateBossBar (){
		bossBar.SetActive(true);
	}
	
	public void EletricBall1 (){
		audio.PlayOneShot(eletricBallAudio1);
	}
	
	public void EletricBall2 (){
		audio.PlayOneShot(eletricBallAudio2);
	}
	
	public IEnumerator NextAttack (){
		animation.Stop();

		// The third attack is forced when the boss's local x is under 2, or when the player stands
		// to its right. For example, a boss at x 5 with the player at x 8 always gets attack3.
		if(transform.localPosition.x < 2 || (GameObject.FindWithTag("Player") && GameObject.FindWithTag("Player").transform.position.x > transform.position.x)){
			animation.clip = attack3;
			animation.Play();
		}else{
			// Picks a value from 0 to 3. Value 2 changes no clip and only starts the missile
			// coroutine, which plays attack1 itself when it ends.
			randomNum = Random.Range(0, 4);
	
			if(randomNum == 0){
				animation.clip = attack1;
				animation.Play();
			}
		
			if(randomNum == 1){
				animation.clip = attack2;
				animation.Play();
			}
		
			if(randomNum == 2)
				StartCoroutine(HommingMissle());
			
			
			if(randomNum == 3){
				animation.clip = attack4;
				animation.Play();
			}
		}
		
		// The method has no yield, so all of its work happens at once. It returns an empty
		// enumerator so that StartCoroutine still accepts it.
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	public void BigJump (){
		transform.localPosition = new Vector3(20, transform.localPosition.y, transform.localPosition.z);
	}
	
	public void RestorePos (){
	
		animation.Stop();
		// Shifts the boss 4 units left in world space before replaying attack2.
		transform.position = new Vector3(transform.position.x - 4, transform.position.y, transform.position.z); 
		animation.clip = attack2;
		animation.Play();
	}
	
	public IEnumerator HommingMissle (){
		// Steps the cannon sprites 0→1→2, so the array needs at least three entries. It then fires
		// three missiles 0.4 and 0.3 seconds apart at offset (-1.4, -1, 0) from the cannon, waits
		// 3 seconds, steps the sprites back down and resumes with attack1.
		cannon.sprite = cannonSprites[0];
		yield return new WaitForSeconds(0.15f);
		cannon.sprite = cannonSprites[1];
		yield return new WaitForSeconds(0.15f);
		cannon.sprite = cannonSprites[2];
		yield return new WaitForSeconds(0.3f);
		Instantiate(missle, cannon.transform.position + new Vector3(-1.4f, -1, 0), Quaternion.Euler(Vector3.zero));
		yield return new WaitForSeconds(0.4f);
		Instantiate(missle, cannon.transform.position + new Vector3(-1.4f, -1, 0), Quaternion.Euler(Vector3.zero));
		yield return new WaitForSeconds(0.3f);
		Instantiate(missle, cannon.transform.position + new Vector3(-1.4f, -1, 0), Quaternion.Euler(Vector3.zero));
		yield return new WaitForSeconds(3);
		cannon.sprite = cannonSprites[1];
		yield return new WaitForSeconds(0.15f);
		cannon.sprite = cannonSprites[0];
		yield return new WaitForSeconds(0.15f);
		animation.clip = attack1;
		animation.Play();
	}
	
	public void Roar (){
		audio.Play();
		// Random.Range(0, 7) gives 0–6, so the pitch lands between 1 and 0.82. For example, 6
		// gives 1 − 0.3·0.6 = 0.82.
		audio.pitch = 1 + (-0.3f)*(Random.Range(0, 7)/10f);
	}
	
	public void LookPlayer (){
		// Resets the x scale to 1 and flips it to -1 only when the player is to the right.
		transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
		
		if(GameObject.FindWithTag("Player") != null)
			if(GameObject.FindWithTag("Player").transform.position.x > transform.position.x){
				transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
			}
	}
	
	public void LookPlayerJump (){
		// Jumps when the facing and the player's side disagree: scale 1 with the player to the
		// right, or scale -1 with the player to the left. Otherwise it goes straight to the next
		// attack.
		if(GameObject.FindWithTag("Player") != null && ((transform.localScale.x == 1 && GameObject.FindWithTag("Player").transform.position.x > transform.position.x) || (transform.localScale.x == -1 && GameObject.FindWithTag("Player").transform.position.x < transform.position.x))){
			BigJump();
			return;
		}
		
		StartCoroutine(NextAttack());
	}
}
