/*
 * Ends the demo: after 6 s it shows a flashing prompt, and from then on a Controles.pular, atirar
 * or itemExtra key press quits the application.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CloseDemo : MonoBehaviour {
public	bool button;
public	IEnumerator Start () {
	yield return new WaitForSeconds(6);
	renderer.enabled = true;
	GetComponent<FlashRenderer>().enabled = true;
	button = true;
}

public	void Update () {
	if(Input.GetKeyDown(Controles.pular) || Input.GetKeyDown(Controles.atirar) || Input.GetKeyDown(Controles.itemExtra))	if(button) Application.Quit();
}
}
