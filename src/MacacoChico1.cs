/*
 * Controls a character that stops the player for a dialogue. Touching it freezes the player's
 * movement, collision, character switching and shooting, then shows the dialogue object for the
 * current player name. Control comes back after 16 seconds. When macacoChico2 is set it also keeps
 * turning to face the player; without it, the whole object two levels up is removed once
 * CharacterStats.tiro is 1.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class MacacoChico1 : MonoBehaviour
{
	[HideInInspector]
	public GameObject player;
	public GameObject dialogoAfonso, dialogoDidi, dialogoBeto;
	public bool macacoChico2;
	
	public virtual IEnumerator Start()
	{
		if(CharacterStats.tiro == 1)
			if(macacoChico2 == false)
				Destroy(transform.parent.transform.parent.gameObject);
		
		if(macacoChico2 == true)
			while(true)
			{
				yield return new WaitForSeconds(0.3f);
				if(GameObject.FindWithTag("Player") != null)
				{
					Vector3 escala = transform.localScale;
					// Every 0.3 seconds the x scale becomes 1 when the player is to the left or
					// level with it, and -1 when the player is to the right.
					escala.x = Mathf.Sign(transform.position.x - GameObject.FindWithTag("Player").transform.position.x);
					transform.localScale = escala;
				}
			}
	}

	public virtual IEnumerator OnCollisionEnter(Collision hit)
	{
		Debug.Log(hit.gameObject.tag);
		if(hit.gameObject.tag == "Player")
		{
			collider.enabled = false;
			player = GameObject.FindWithTag("Player");
			player.GetComponent<PlayerController>().deltaX = 0;
			PlayerController.stop = true;
			player.collider.enabled = false;
			player.GetComponent<ChangeCharacter>().cantChange = true;
			AimControl.canShoot = false;
			
			if(player.name == "Afonso")
				dialogoAfonso.SetActive(true);
			
			if(player.name == "Beto")
				dialogoBeto.SetActive(true);
				
			if(player.name == "Didi")
				dialogoDidi.SetActive(true);
			
			yield return new WaitForSeconds(16);
			
			player.GetComponent<PlayerController>().deltaX = 0;
			PlayerController.stop = false;
			player.collider.enabled = true;
			player.GetComponent<ChangeCharacter>().cantChange = false;
			AimControl.canShoot = true;
		}
	}
} // class MacacoChico1
