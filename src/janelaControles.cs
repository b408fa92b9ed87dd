/*
 * On any shoot, jump, escape or enter press, clears MainMenu.stopMoving and hides this window.
 */
using UnityEngine;

public class janelaControles : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update ()
	{
		if(Input.GetButtonDown("Atirar") || Input.GetButtonDown("Pular") || Input.GetKeyDown("escape") || Input.GetKeyDown("return") || Input.GetKeyDown("enter"))
		{
			MainMenu.stopMoving = false;
			gameObject.SetActive(false);
		}
	}
}
