/*
 * Flips the game's gravity when the player touches a visible ball, and can keep the ball's arrows
 * pointed along the current gravity.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GravityBall : MonoBehaviour {

	/// <summary>
	/// Static, so one flip blocks every ball for 0.3 s.
	/// </summary>
	[System.NonSerialized]public static bool delay;
	
	[HideInInspector]public GameObject player;
	public PlayerController playercont;
	
	public bool setas;
	
	public virtual void OnEnable() {
		
		StartCoroutine(Setas());
		
	}
	
	public virtual IEnumerator Setas() {
		
		// setas is read each pass, so clearing it ends the loop at the next tick; if false on
		// enable, the coroutine ends at once.
		while(setas) {
			
			yield return new WaitForSeconds(0.3f);
			transform.localScale = new Vector3(transform.localScale.x, -Mathf.Sign(PlayerController.gravidade) * 2, transform.localScale.z);
			
		} ///while
		
	}
	
	public virtual IEnumerator OnCollisionEnter(Collision hit) {
		
		if(hit.gameObject.layer == 8 && renderer.isVisible &&  GameObject.FindWithTag("Player") != null) {
			
			if(!delay) {

				delay = true;
	
				player = GameObject.FindWithTag("Player");
				if(player != null) {
					playercont = player.GetComponent<PlayerController>();
					audio.Play();
					
					playercont.deltaY = 0;
					
					// Detaches the player's parent object from whatever it is parented to.
					player.transform.parent.transform.parent = null;
					PlayerController.gravidade = -PlayerController.gravidade;
					
					playercont.transform.localScale = new Vector3(playercont.transform.localScale.x, -playercont.transform.localScale.y, playercont.transform.localScale.z);
					
					PlayerController.inMovingPlatform = false;
					
				} ///!=
				
			} ///DELAY
			
			yield return new WaitForSeconds(0.3f);
			
			// Every qualifying collision clears delay after its wait, including one that arrived
			// while delay was already set.
			delay = false;
			
		} ///COLLIDING
		
	}
	
}
