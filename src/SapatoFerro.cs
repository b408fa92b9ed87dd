/*
 * When the player touches it, plays its sound, hides itself and freezes the player: stops
 * movement, disables the player's collider, blocks character change and shooting, and shows the
 * dialogue. After seven seconds it fades out the HUD music, sets botasFerro in CharacterStats, and
 * enables the level-exit script.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SapatoFerro : MonoBehaviour
{  
	   [HideInInspector]
	   public  GameObject player;
    
	   [HideInInspector]
	   public  int i;
	   public  GameObject dialogo;
    
	    public IEnumerator OnCollisionEnter(Collision hit)
		{
			if(hit.gameObject.tag == "Player")
			{
				audio.Play();
				
				Destroy(transform.GetChild(0).gameObject);
				renderer.enabled = false;
				// Disabling its own collider stops the pickup from triggering again.
				collider.enabled = false;
			
				player = GameObject.FindWithTag("Player");
			
				((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
				PlayerController.stop = true;
			
				player.collider.enabled = false;
			
				((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;
				AimControl.canShoot = false;
			
				dialogo.SetActive(true);
			
				yield return new WaitForSeconds(7f);
				
				// Six steps of 0.2 over 1.2 seconds lower the HUD volume by 1.2 in total, which
				// takes any starting volume down to zero.
				for(i = 0; i < 6; i++)
				{
					GameObject.Find("HUD").audio.volume -= 0.2f;
					yield return new WaitForSeconds(0.2f);
				}
			
				CharacterStats.botasFerro = 1;
				
				((sairFase)GameObject.Find("SairFase").GetComponent(typeof(sairFase))).enabled = true;
			}
		}
}
