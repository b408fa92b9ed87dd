/*
 * Either picks which start menu to show from PlayerPrefs and removes itself, or, when detectarMenu
 * is false, loads a saved game. In that case it flags CharacterStats, plays the characterOut
 * animation and moves to the Mapa scene after three seconds.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class LoadGame : MonoBehaviour
{
	public bool detectarMenu;
	public GameObject firstMenu, secondMenu, thirdMenu;
	public AnimationClip characterOut;
	public GameObject animationObj;
	
	public virtual IEnumerator Start()
	{ 
		if(detectarMenu)
		{
			// A finished game is checked before the saved password, so it takes priority.
			if(PlayerPrefs.GetFloat("terminouGame") == 1)
			{
				thirdMenu.SetActive(true);
				Destroy(gameObject);
				yield break;
			}
			
			Debug.Log("characterPassword: " + (PlayerPrefs.GetString("characterPassword") == string.Empty ? "empty" : "set"));
			if(PlayerPrefs.GetString("characterPassword") == string.Empty)
				firstMenu.SetActive(true);
			else
				secondMenu.SetActive(true);
			
			Destroy(gameObject);
		}
		else
		{	
			//First go to Map
			GetComponent<CharacterStats>().loadGame = true;
			yield return null;
			// CharacterStats is enabled one frame after loadGame is set, so it starts with the
			// flag already true.
			GetComponent<CharacterStats>().enabled = true;
			
			animationObj.animation.clip = characterOut;
			animationObj.animation.Play();
			
			yield return new WaitForSeconds(3);
			Application.LoadLevel("Mapa");
		}
	
	} //IEnumerator Start()
	
	public virtual void Update()
	{

	}
} // class LoadGame
