/*
 * Runs a boss intro from Start. It freezes the player, sets the player's z scale to -1, and lowers
 * the HUD music by 0.25 four times, a second apart. Then it shows bossBar, returns control, starts
 * BossMusic and the animation, disables CameraColiderEVA and unparents itself. Next moves the boss
 * 2 units right on each call, and Dead destroys it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EVA : MonoBehaviour {

	private bool morreu = false;
	[HideInInspector] public GameObject player;

	public GameObject bossBar;


	

	public IEnumerator Start () {
		yield return new WaitForSeconds(1);

		player = GameObject.FindWithTag("Player");

		player.GetComponent<PlayerController>().deltaX = 0;
		PlayerController.stop = true;
		player.collider.enabled = false;
		player.GetComponent<ChangeCharacter>().cantChange = true;
		AimControl.canShoot = false;

		Vector3 escala = player.transform.localScale;
		escala.z = -1;
		player.transform.localScale = escala;

		// Four steps of 0.25 take a volume of 1 to 0 over four seconds.
		GameObject.Find("HUD").audio.volume = GameObject.Find("HUD").audio.volume - 0.25f;

		yield return new WaitForSeconds(1);

		GameObject.Find("HUD").audio.volume = GameObject.Find("HUD").audio.volume - 0.25f;

		yield return new WaitForSeconds(1);

		GameObject.Find("HUD").audio.volume = GameObject.Find("HUD").audio.volume - 0.25f;

		yield return new WaitForSeconds(1);

		GameObject.Find("HUD").audio.volume = GameObject.Find("HUD").audio.volume - 0.25f;

		yield return new WaitForSeconds(1);

		bossBar.SetActive(true);

		yield return new WaitForSeconds(0.3f);

		player.GetComponent<PlayerController>().deltaX = 0;
		PlayerController.stop = false;
		player.collider.enabled = true;
		player.GetComponent<ChangeCharacter>().cantChange = false;
		AimControl.canShoot = true;

		yield return new WaitForSeconds(1);

		GameObject.Find("BossMusic").audio.Play();
		animation.Play();

		yield return new WaitForSeconds(1);

		GameObject.Find("CameraColiderEVA").SetActive(false);

		transform.parent = null;


	}

	public void Next () {
		if(GameObject.FindWithTag("Player") != null)
			if(transform.position.x - GameObject.FindWithTag("Player").transform.position.x < -50)
			{
				Vector3 posicaoAlcance = transform.position;
				posicaoAlcance.x = transform.position.x + 15;
				transform.position = posicaoAlcance;
			}
		//proxima da sequencia

		Vector3 posicao = transform.position;
		posicao.x = transform.position.x + 2;
		transform.position = posicao;
	}

	public void Dead () {
		Destroy(gameObject);
	}
}
