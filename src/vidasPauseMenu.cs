/*
 * Each time it is enabled, it hides the lock of each character that CharacterStats marks as found.
 * When pauseMenu is set, it also writes the life count into numero's TextMesh, for example "X 3".
 */
using UnityEngine;

[System.Serializable]
public class vidasPauseMenu : MonoBehaviour {

	public GameObject afonsoLock;
	public GameObject didiLock;
	public GameObject betoLock;
	public GameObject numero;
	public bool pauseMenu;

	public void OnEnable (){
		if (CharacterStats.foundAfonso) {
			afonsoLock.renderer.enabled = false;
		}
		if (CharacterStats.foundBeto) {
			betoLock.renderer.enabled = false;
		}
		if (CharacterStats.foundDidi) {
			didiLock.renderer.enabled = false;
		}
		if (pauseMenu) {
			(numero.GetComponent(typeof (TextMesh)) as TextMesh).text = "X " + CharacterStats.lifes;
		}
	}

}
