/*
 * Acts as a menu button whose work runs when its object is enabled. With ligar set, it hides the
 * main menu and opens the controls menu, then loads the saved key bindings and writes them into
 * the text labels. With desligar set, it returns to the main menu. Either way the object disables
 * itself at once, so enabling it again repeats the action.
 */
using UnityEngine;

public class LigarMenuControles : MonoBehaviour
{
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
			//se n tiver tecla gravada, da uma no x
			if(PlayerPrefs.GetString("atirar") == "" && Input.GetJoystickNames().Length == 1)
			{
				// If there is no saved fire key and exactly one joystick is connected, joystick
				// buttons become the defaults; any saved strings read next still override them.
				Controles.atirar = KeyCode.JoystickButton2;
				Controles.pular = KeyCode.JoystickButton0;
				Controles.itemExtra = KeyCode.JoystickButton1;
				Controles.trocarPersonagem = KeyCode.JoystickButton3;
				Controles.pausar = KeyCode.JoystickButton7;
			}
			//pegar controles gravados e setar
			
			if(PlayerPrefs.GetString("atirar") != "")
				Controles.atirar = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("atirar"));
			// Each saved string is parsed back into a KeyCode by its enum name, and a key with no
			// saved string keeps its current value.
			if(PlayerPrefs.GetString("pular") != "")
				Controles.pular = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("pular"));
			if(PlayerPrefs.GetString("pausar") != "")
				Controles.pausar = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("pausar"));
			if(PlayerPrefs.GetString("trocarPersonagem") != "")
				Controles.trocarPersonagem = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("trocarPersonagem"));
			if(PlayerPrefs.GetString("itemExtra") != "")
				Controles.itemExtra = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("itemExtra"));
			// Labels show each binding's enum name in upper case.
			GameObject.Find("atirarText").GetComponent<TextMesh>().text = Controles.atirar.ToString().ToUpper();
			GameObject.Find("pularText").GetComponent<TextMesh>().text = Controles.pular.ToString().ToUpper();
			GameObject.Find("pausarText").GetComponent<TextMesh>().text = Controles.pausar.ToString().ToUpper();
			GameObject.Find("trocarPersonagemText").GetComponent<TextMesh>().text = Controles.trocarPersonagem.ToString().ToUpper();
			GameObject.Find("itemExtraText").GetComponent<TextMesh>().text = Controles.itemExtra.ToString().ToUpper();
		}
		if(desligar == true)
		{
			// Resets MainMenu.stopMoving and apertou before re-enabling the menu.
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
