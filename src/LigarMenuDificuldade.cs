/*
 * Acts as a menu button when enabled: ligar disables MainMenu and shows the menuControles panel,
 * and desligar resets MainMenu's flags and re-enables it. Both show or hide the start arrows,
 * disable this object and play meuSom.
 */
using UnityEngine;

public class LigarMenuDificuldade : MonoBehaviour
{
	//botoes
	public bool ligar;
	public bool desligar;
	//objetos
	public GameObject menuControles;
	public GameObject menuInicial;
	public GameObject setasIniciais;
	public AudioClip meuSom;
	public void OnEnable()
	{
		if(ligar == true)
		{
			menuInicial.GetComponent<MainMenu>().enabled = false;
			setasIniciais.SetActive(false);
			menuControles.SetActive(true);
			gameObject.SetActive(false);
			GameObject.Find("Audio1").audio.PlayOneShot(meuSom);//som
		}
		// If both flags are set, both branches run in order.
		if(desligar == true)
		{
			MainMenu.stopMoving = false;
			setasIniciais.SetActive(true);
			menuControles.SetActive(false);
			menuInicial.GetComponent<MainMenu>().apertou = false;
			menuInicial.GetComponent<MainMenu>().enabled = true;
			gameObject.SetActive(false);
			GameObject.Find("Audio1").audio.PlayOneShot(meuSom);
		}
	}
}
