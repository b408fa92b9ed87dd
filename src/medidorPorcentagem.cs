/*
 * Once the object becomes visible, it shows seta after tempoPraLiberarSeta seconds; from then on,
 * a jump, pause, shoot, space or return press runs Sair. With QGMRG set, Sair fades out, disables
 * CameraBack, fades back in and gives control back to the player. Otherwise Sair fades out and
 * loads ModoExtra on the first pass and MainMenu afterwards.
 */
using UnityEngine;
using System.Collections;

public class medidorPorcentagem : MonoBehaviour
{
	public bool QGMRG;
	
	public SpriteRenderer fadeOut;
	
	[HideInInspector]
	public GameObject player;
	
	public float tempoPraLiberarSeta;
	
	public GameObject seta;
	
	[HideInInspector]
	public int itensPegos;
	
	[HideInInspector]
	public bool apertou;
	
	[HideInInspector]
	public int porcentagem;
	
	[HideInInspector]
	public bool saiu;
	
	[HideInInspector]
	public int i;
	
	/// <summary>
	/// Unity runs this as a coroutine each time the renderer becomes visible, so the seta timer
	/// starts again on every reappearance.
	/// </summary>
	IEnumerator OnBecameVisible()
	{
		yield return new WaitForSeconds(tempoPraLiberarSeta);
		
		seta.SetActive(true);
	}
	
	void Update ()
	{
		// apertou is set as soon as Sair starts, so presses during the fade do not start a second
		// coroutine.
		if(!apertou && seta.active)
		{
			if(Input.GetKeyDown(Controles.pular) || Input.GetKeyDown(Controles.pausar) || Input.GetKeyDown(Controles.atirar) || Input.GetKeyDown("space") || Input.GetKeyDown("return"))
			{
				
				StartCoroutine(Sair());
			}
		}
	}
	
	IEnumerator Sair()
	{
		apertou = true;
		
		if(QGMRG)
		{
			fadeOut.gameObject.layer = 13;
			
			// Four steps of 0.25 over 0.8 seconds add 1.0 to alpha; the second loop below takes it
			// back down the same way.
			for(i = 0; i < 4; i++)
			{
				yield return new WaitForSeconds(0.2f);
				 Color cor = fadeOut.color;
				 cor.a += 0.25f;
				 fadeOut.color = cor;
			}
			
			yield return new WaitForSeconds(0.2f);
			
			// CameraBack must still be active here, because GameObject.Find skips inactive
			// objects. Since it is deactivated at the end of this branch, a later pass through
			// this branch would not find it.
			GameObject.Find("CameraBack").camera.enabled = false;
			
			fadeOut.gameObject.layer = 18;
			
			for(i = 0; i < 4; i++)
			{
				yield return new WaitForSeconds(0.2f);
				 Color cor = fadeOut.color;
				 cor.a -= 0.25f;
				 fadeOut.color = cor;
			}
			
			// Gives control back to the player: movement, collider, character switching and
			// shooting are all re-enabled.
			player = GameObject.FindWithTag("Player");
			
			((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
			PlayerController.stop = false;
			player.collider.enabled = true;
			
			((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = false;
			
			AimControl.canShoot = true;
			
			// apertou is cleared here, so another press runs Sair again while seta stays active.
			apertou = false;
			
			GameObject.Find("CameraBack").camera.enabled = true;
			((CreuzaTalk)GameObject.Find("CreuzaTalk").GetComponent(typeof(CreuzaTalk))).delay = false;
			
			GameObject.Find("CameraBack").SetActive(false);
		}
		else
		{
			for(i = 0; i < 4; i++)
			{
				yield return new WaitForSeconds(0.2f);
				 Color cor = fadeOut.color;
				 cor.a += 0.25f;
				 fadeOut.color = cor;
			}
		
			yield return new WaitForSeconds(0.2f);
			
		     // The flag is read fresh from PlayerPrefs, where a missing key reads 0.
		     CharacterStats.liberouModoExtra = PlayerPrefs.GetFloat("liberouModoExtra");
		      
		     if(CharacterStats.liberouModoExtra == 0)
		     {
				// The first pass saves the flag as 1 and goes to ModoExtra; every later pass goes
				// to MainMenu.
				CharacterStats.liberouModoExtra = 1;
			    PlayerPrefs.SetFloat("liberouModoExtra", CharacterStats.liberouModoExtra);
			    
				Application.LoadLevel("ModoExtra");
		     }
		     else Application.LoadLevel("MainMenu");
		}
	}
}
