/*
 * Shows a saved-game screen. Enabling it sets CharacterStats to save and enables that component,
 * then plays a sound. After 0.2 seconds, Pausar, Atirar or Pular closes the screen and returns
 * control to the main menu.
 */
using System.Collections;
using UnityEngine;
//=================================
[System.Serializable]
public class JogoSalvo : MonoBehaviour {
//=================================
	public bool waitInput;
	
	public AudioClip quitSound;
	
	public GameObject menuControles;
	public GameObject menuInicial;
	public GameObject setasIniciais;

	public void OnEnable () {
		StartCoroutine(SaveGame());
	}

	public IEnumerator SaveGame () {

		(GetComponent(typeof(CharacterStats)) as CharacterStats).saveGame = true;
		(GetComponent(typeof(CharacterStats)) as CharacterStats).enabled = true;
		audio.Play();
		// Input is ignored for the first 0.2 seconds after the screen opens.
		yield return new WaitForSeconds(0.2f);
		waitInput = true;
	}


	public void Update () {
		if(waitInput)
			if(Input.GetButtonDown("Pausar") || Input.GetButtonDown("Atirar") || Input.GetButtonDown("Pular")){
				MainMenu.stopMoving = false;
				setasIniciais.SetActive(true);
				menuControles.SetActive(false);
				(menuInicial.GetComponent(typeof(MainMenu)) as MainMenu).apertou = false;
				(menuInicial.GetComponent(typeof(MainMenu)) as MainMenu).enabled = true;
				// Deactivating the object doesn't end this call, so the lines below still run:
				// CharacterStats is disabled and the quit sound plays on "audio1".
				gameObject.SetActive(false);
				(GetComponent(typeof(CharacterStats)) as CharacterStats).enabled = false;
				MainMenu.stopMoving = false;
				waitInput = false;
				GameObject.Find("audio1").audio.PlayOneShot(quitSound);
				gameObject.SetActive(false);
			}
	}
	


}
