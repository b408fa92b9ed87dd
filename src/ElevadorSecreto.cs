/*
 * When the player lands on it, the elevator locks player input and starts the parent's Move after
 * 1 s. It enables BordaTravada on BordaFimElevador 2 s later, then after 6 more seconds loads
 * MapaFinal as final stage 2.
 */
using UnityEngine;
using System.Collections;

public class ElevadorSecreto : MonoBehaviour {

	[HideInInspector]
	public GameObject player;

	IEnumerator OnCollisionEnter (Collision hit) {

		Debug.Log(hit.gameObject.tag);
		if(hit.gameObject.tag == "Player")
		{
		// Disabled first so further contacts during the waits cannot run the sequence again.
		collider.enabled = false;

		//O player pode andar mas nao trocar personagem
		player = GameObject.FindWithTag("Player");
		player.GetComponent<PlayerController>().deltaX = 0;
		PlayerController.stop = true;
		player.collider.enabled = false;
		player.GetComponent<ChangeCharacter>().cantChange = true;
		AimControl.canShoot = false;

		yield return new WaitForSeconds(1);
		
		//Vai para o proximo nivel
		transform.parent.GetComponent<Move>().enabled = true;

		yield return new WaitForSeconds(2);

		GameObject.Find("BordaFimElevador").GetComponent<BordaTravada>().enabled = true;

		yield return new WaitForSeconds(6);

		MapaFasesFinais.numeroFaseFinal = 2;
		Application.LoadLevel("MapaFinal");

		}
	}
}
