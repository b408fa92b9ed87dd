/*
 * Runs the space spider's death sequence on start: it removes the spider, makes the player
 * untouchable and unable to switch or shoot, slows time in three steps, then resets state and
 * loads the transition scene with this scene queued as next.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpaceSpiderDeath : MonoBehaviour {
	public GameObject player;

	public IEnumerator Start () {
		Destroy(GameObject.Find("SpaceSpider"));
		PlayerInvencible();
		Time.timeScale = 0.85f;
		// WaitForSeconds counts scaled time, so each step lasts longer in real time, about 1.18 s
		// at 0.85.
		yield return new WaitForSeconds(1);
		Time.timeScale = 0.65f;
		yield return new WaitForSeconds(1);
		Time.timeScale = 0.5f;
		yield return new WaitForSeconds(1);
		Application.LoadLevel("LoadNextLevel");
		Destroy(gameObject);
		Time.timeScale = 1;
		RealCheckPoint.checkNumber = 0;
		LoadNextLevel.nextLevel = Application.loadedLevelName;
		Application.LoadLevel("LoadNextLevel");
	}

	public void Update () {
		Debug.Log(player.GetComponent<killPlayer>().invencible);
		Debug.Log(player.GetComponent<ChangeCharacter>().cantChange);
	}

	public void PlayerInvencible () {
		if(GameObject.FindWithTag("Player") != null) {
			player = GameObject.FindWithTag("Player");
			player.GetComponent<BoxCollider>().enabled = false;
			player.GetComponent<ChangeCharacter>().cantChange = true;
			AimControl.canShoot = false;
		}
	}
}
