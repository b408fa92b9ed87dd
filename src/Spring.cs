/*
 * Bounces any Player-tagged body that hits the spring: it plays a jump sound, sets the body's
 * vertical speed, resets the player's jump state and shows the second sprite for 0.2 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Spring : MonoBehaviour {
	[HideInInspector]
	public GameObject player;
	[HideInInspector]
	public bool robo;
	public float alturaPulo;
	public GameObject sprite1;
	public GameObject sprite2;
	public AudioClip myJump;

	public IEnumerator OnCollisionEnter 
(Collision hit) {
		if(hit.gameObject.tag == "Player") {
			player = hit.gameObject;
			if(player.name == "RoboMontaria")
				robo = true;
			else
				robo = false;
			GameObject.Find("Audio1").GetComponent<AudioSource>().PlayOneShot(myJump);
			// The mount gets two thirds of the height, so 12 gives 8.
			if(robo)
				player.GetComponent<RoboMontariaController>().deltaY = alturaPulo/1.5f;
			// Taking the sign of gravity makes the bounce work in either gravity direction.
			if(!robo)
				player.GetComponent<PlayerController>().deltaY = Mathf.Sign(PlayerController.gravidade) * alturaPulo;
			PlayerController.proibirPuloDuplo = false;
			PlayerController.charge = 0;
			PlayerController.especialJump = true;
			sprite2.GetComponent<Renderer>().enabled = true;
			sprite1.GetComponent<Renderer>().enabled = false;
			yield return new WaitForSeconds(0.2f);
			sprite1.GetComponent<Renderer>().enabled = true;
			sprite2.GetComponent<Renderer>().enabled = false;
		}
	}
}
