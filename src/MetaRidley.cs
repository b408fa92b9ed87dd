/*
 * Runs a boss enemy that flaps its wings by showing one of three renderers at a time, fires
 * projectiles from the transform in mouth, and picks its next attack animation at random. Its
 * public methods BallTrio, BallSeno, NextAttack and RidleyMorte are not called from this class.
 * Once the first child's EnemyHit life drops below 940, NextAttack stops choosing attacks and
 * plays the exit sequence.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MetaRidley : MonoBehaviour {
	public GameObject wing1;
	public GameObject wing2;
	public GameObject wing3;
	
	public GameObject explosoes;
	
	public GameObject ballTrio;
	public GameObject ballSeno;
	[HideInInspector]
	public GameObject ballSenoAtual;
	public Transform mouth;
	[HideInInspector]
	public int i;
	
	public int randomNum;
	
	public void  Start (){
		StartCoroutine(Wings());
	}
	
	/// <summary>
	/// Cycles the wings 1→2→3→2→1, one step every 0.15 seconds, so a full flap takes 0.6 seconds
	/// and repeats for as long as the object lives.
	/// </summary>
	public IEnumerator Wings (){
		while(true){
			yield return new WaitForSeconds(0.15f);
			wing1.renderer.enabled = false;
			wing2.renderer.enabled = true;
			yield return new WaitForSeconds(0.15f);
			wing2.renderer.enabled = false;
			wing3.renderer.enabled = true;
			yield return new WaitForSeconds(0.15f);
			wing3.renderer.enabled = false;
			wing2.renderer.enabled = true;
			yield return new WaitForSeconds(0.15f);
			wing2.renderer.enabled = false;
			wing1.renderer.enabled = true;
		}
	}
	
	public void RidleyMorte (){
		Destroy(GameObject.Find("BloqueioRidley"));
		Destroy (gameObject);
	}
		
	public void BallTrio (){
		Instantiate(ballTrio, mouth.position + new Vector3(-0.6f, -0.9f, -5), Quaternion.Euler(Vector3.zero));
	}
	
	public IEnumerator BallSeno (){
		// Uses the field i as the counter and fires six balls 0.1 seconds apart, each given the
		// same sine-motion settings.
		for(i = 0;i < 6;i++){
			ballSenoAtual = Instantiate(ballSeno, mouth.position, Quaternion.Euler(Vector3.zero)) as GameObject;
			(ballSenoAtual.GetComponent(typeof(MovimentoSeno)) as MovimentoSeno).velocidadeX = -6;
			(ballSenoAtual.GetComponent(typeof(MovimentoSeno)) as MovimentoSeno).velocidadeY = -16;
			(ballSenoAtual.GetComponent(typeof(MovimentoSeno)) as MovimentoSeno).tempo = 0.15f;
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void NextAttack (){
		
		// Life below 940 ends the attack cycle: explosions are switched on and RidleyOut plays
		// instead of a new attack.
		if((transform.GetChild(0).gameObject.GetComponent(typeof(EnemyHit)) as EnemyHit).life < 940){
			explosoes.SetActive(true);
			animation.clip = animation.GetClip("RidleyOut");
			animation.Play();
		}else{
			// The integer Random.Range excludes its upper bound. After fire (2) only 0 or 1 can
			// follow, so fire never plays twice in a row.
			if(randomNum == 2)
				randomNum = Random.Range(0, 2);
			else
				randomNum = Random.Range(0, 3);
			
			if(randomNum == 0){
				animation.clip = animation.GetClip("RidleyTailAttack");
				animation.Play();
			}
			
			if(randomNum == 1){
				animation.clip = animation.GetClip("RidleySin");
				animation.Play();
			}
			
			if(randomNum == 2){
				animation.clip = animation.GetClip("RidleyFire");
				animation.Play();
			}
		}
	}
}
