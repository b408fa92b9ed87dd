/*
 * Starts a boss encounter and provides handlers for it. ShakeBegins turns on the camera shake and
 * plays MechaGodzilla's audio half a second later. TurnOnThings starts the music, and 0.6 seconds
 * later activates the bar, the platform groups, the walk animations and the movers it finds by
 * exact object name. Fire spawns a bullet, StopNeckAnim pauses the head animation, and Passo plays
 * the step sound.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GodzillaTurret : MonoBehaviour {

	public GameObject bullet;
	public GameObject turret;
	public bool checkPlayerPos;
	public float playerMinY;
	public GameObject BossMusic;
	public GameObject BossBar;
	public GameObject conjunto1;
	public GameObject conjunto2;

	public IEnumerator ShakeBegins () {
		GameObject.Find("CameraOrto").GetComponent<Shake>().enabled = true;
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("MechaGodzilla").GetComponent<MechaGodzilla>().audio.Play();
	}

	public IEnumerator TurnOnThings () {
		BossMusic.SetActive(true);
		yield return new WaitForSeconds(0.6f);
		BossBar.SetActive(true);
		conjunto1.SetActive (true);
		conjunto2.SetActive (true);
		// Sets this object's clip to the walk cycle, which is played at the end of TurnOnThings.
		animation.clip = animation.GetClip("GodzillaWalkCycle");
		GameObject.Find("GodzillaBody").animation.Play();
		GameObject.Find("GodzillaArm").animation.Play();
		GameObject.Find("GodzillaHand").animation.Play();
		GameObject.Find("PlataformaPrimaria1").GetComponent<Move>().enabled = true;
		GameObject.Find("ConjuntoDePlataformas").GetComponent<CicloMovimento>().enabled = true;
		GameObject.Find("ConjuntoDePlataformas2").GetComponent<CicloMovimento>().enabled = true;
		GameObject.Find("MechaGodzilla").GetComponent<MechaGodzilla>().enabled = true;
		GameObject.Find("MechaGodzillaJeep").GetComponent<Shake>().enabled = true;
		GameObject.Find("MechaGodzillaJeepTire").GetComponent<Rotate>().enabled = true;
		GameObject.Find("MechaGodzillaJeepTire2").GetComponent<Rotate>().enabled = true;
		animation.Play();
	}
	
	public void Fire () {
		// With checkPlayerPos set, no shot is fired if there is no player or the player is at or
		// below playerMinY.
		if (checkPlayerPos) {
			if (GameObject.FindWithTag("Player") == null)
				return;
			if (GameObject.FindWithTag("Player").transform.position.y <= playerMinY)
				return;
		}
		Instantiate(bullet,turret.transform.position,Quaternion.Euler(Vector3.zero));
	}
	
	public IEnumerator StopNeckAnim () {
		// The grandparent needs an Animation with this state. A speed of 0 freezes the state at
		// its current time for four seconds, and a speed of 1 resumes it.
		transform.parent.transform.parent.animation["GodzillaHeadAnim"].speed = 0;
		yield return new WaitForSeconds(4);
		transform.parent.transform.parent.animation["GodzillaHeadAnim"].speed = 1;
	}
	
	public void Passo () {
		audio.Play();
	}
}
