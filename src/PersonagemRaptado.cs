/*
 * Drives a captive character that keeps facing the player. On contact it freezes the player,
 * blocks character changes and shooting, and shows a text chosen by the player's name, all for a
 * fixed time. The feijao and luis flags set that time and decide, from shared stats, whether the
 * object removes itself at start.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PersonagemRaptado : MonoBehaviour
{
	public bool feijao;
	public bool luis;
	[HideInInspector]
	public GameObject player;
	public float tempo;
	public GameObject textAfonso;
	public GameObject textDidi;
	public GameObject textBeto;
	public virtual IEnumerator Start()
	{
		if (feijao && CharacterStats.defesa != 0)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		if (CharacterStats.coolDown == 13 && luis)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		while (true)
		{
			if (GameObject.FindWithTag("Player") != null)
			{
				// Every 0.4 seconds, scale x becomes -1 when the player's x is at or past its own,
				// and 1 otherwise.
				transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
				if (!(GameObject.FindWithTag("Player").transform.position.x >= transform.position.x))
				{
					transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
				}
			}
			yield return new WaitForSeconds(0.4f);
		}
	}
	
	public virtual IEnumerator OnCollisionEnter(Collision hit)
	{
		if (hit.gameObject.tag == "Player")
		{
			// Turning off its own collider first keeps a second contact from restarting this while
			// it waits.
			collider.enabled = false;
			player = hit.gameObject;
			((PlayerController) player.GetComponent(typeof(PlayerController))).deltaX = 0;
			PlayerController.stop = true;
			player.collider.enabled = false;
			((ChangeCharacter) player.GetComponent(typeof(ChangeCharacter))).cantChange = true;
			AimControl.canShoot = false;
			if (player.name == "Afonso")
			{
				textAfonso.SetActive(true);
			}
			if (player.name == "Didi")
			{
				textDidi.SetActive(true);
			}
			if (player.name == "Beto")
			{
				textBeto.SetActive(true);
			}
			// luis waits 22 seconds and feijao 18. If both are set, feijao wins. If neither is
			// set, the inspector value of tempo is used.
			if (luis)
			{
				tempo = 22;
			}
			if (feijao)
			{
				tempo = 18;
			}
			yield return new WaitForSeconds(tempo);
			((PlayerController) player.GetComponent(typeof(PlayerController))).deltaX = 0;
			PlayerController.stop = false;
			player.collider.enabled = true;
			((ChangeCharacter) player.GetComponent(typeof(ChangeCharacter))).cantChange = false;
			AimControl.canShoot = true;
		}
	}
}
