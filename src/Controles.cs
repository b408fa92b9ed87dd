using UnityEngine;
using System.Collections;

[System.Serializable]//TORNA O SCRIPT UNITY SERIALIZABLE! 

public class Controles : MonoBehaviour 
{
	/// <summary>
	/// Holds Event.current for the current OnGUI call only; it is cleared again at the end of each
	/// pass.
	/// </summary>
	public Event teclaLida; //carrega tecla lida no teclado
	public string teclaString; //carrga string de tecla lida
	public KeyCode botaoLido;
	public int i;
	public bool souAtirar;
	public bool souPular;
	public bool souItemExtra;
	public bool souTrocarPersonagem;
	public bool souPausar;
	public bool delay;
	/// <summary>
	/// These statics are the live bindings that other scripts read, for example EscadaMov with
	/// Controles.atirar and Controles.pular.
	/// </summary>
	static public KeyCode atirar = KeyCode.P;
	static public KeyCode pular = KeyCode.Space;
	static public KeyCode itemExtra = KeyCode.L;
	static public KeyCode trocarPersonagem = KeyCode.Q;
	static public KeyCode pausar = KeyCode.Escape;
	
	/// <summary>
	/// Disables the menu script while a key is being captured, so the key that opened this screen
	/// cannot also be read as a menu move.
	/// </summary>
	virtual public void OnEnable()
	{
		delay=true;
		MainMenu.stopMoving=false;
		GameObject.Find("Menu Controles").GetComponent<MainMenu>().apertou=false;
		GameObject.Find("Menu Controles").GetComponent<MainMenu>().enabled=false;
		StartCoroutine(Delay());
	}
	
	/// <summary>
	/// Bindings are saved as KeyCode names; whatever loads them must parse these same names back
	/// into KeyCode.
	/// </summary>
	virtual public void OnDisable()
	{
		PlayerPrefs.SetString("atirar",atirar.ToString());
		PlayerPrefs.SetString("pular",pular.ToString());
		PlayerPrefs.SetString("itemExtra",itemExtra.ToString());
		PlayerPrefs.SetString("trocarPersonagem",trocarPersonagem.ToString());
		PlayerPrefs.SetString("pausar",pausar.ToString());
	}
	
	//=====Espera 0.2 segundos, depois libera a leitura de teclas. Isso evita bugs de quando aperta enter para entrar na tela de controles=====//
	virtual public IEnumerator Delay()
	{
		// At timeScale 0, WaitForSeconds would never finish, so the paused branch uses a tiny wait
		// instead of 0.2 seconds.
		if (Time.timeScale==1) //<---Aqui verifica se o jogo está pausado ou não
			yield return new WaitForSeconds(0.2f);
		else 
			yield return new WaitForSeconds(0.00004f);
		GameObject.Find("Menu Controles").GetComponent<MainMenu>().apertou=false;
		MainMenu.stopMoving=false;
		delay=false;
	}
    //==========================================================//
	
	virtual public void OnGUI() 
	{
		if (delay==false) //só lê teclas depois do delay (OnGUI é um método Unity)
		{
			// Polls joystick buttons 0 to 19 by name. A pressed button is first taken away from
			// any action that already uses it, and then given to the selected action.
			for (i=0; i<20; i++)
			{	
				if (Input.GetKey("joystick button "+i)) //para controle
				{
					// Builds names such as "JoystickButton3". Going past the button names that
					// KeyCode defines would make Enum.Parse throw.
					botaoLido=(KeyCode)System.Enum.Parse(typeof(KeyCode), "JoystickButton"+i);
					// This is a swap: an action that already held the pressed button gets the
					// selected action's old key, so no two actions share one binding.
					if (atirar == botaoLido)
						atirar=quemSouEu();
					if (pular == botaoLido)
						pular=quemSouEu();
					if (itemExtra == botaoLido)
						itemExtra=quemSouEu();					
 				   	if (trocarPersonagem == botaoLido)
						trocarPersonagem=quemSouEu();
					if (pausar == botaoLido)
						pausar=quemSouEu();
											
					if (souAtirar)
						atirar = botaoLido;
					if (souPular)
						pular = botaoLido;
					if (souItemExtra)
						itemExtra = botaoLido;
					if (souTrocarPersonagem)
						trocarPersonagem = botaoLido;												
					if (souPausar)
						pausar = botaoLido;
					
					GameObject.Find("Menu Controles").GetComponent<ReativarMenuControles>().enabled=true;
					// Deactivating the object ends the capture after one key. This also runs
					// OnDisable, which saves the bindings at once.
					gameObject.SetActive(false);
				}
			}
		
			teclaLida=Event.current; //carrega tecla
			if (teclaLida.isKey) //teclado 
			{		
				teclaString=teclaLida.keyCode.ToString().ToLower(); 
				Debug.Log(teclaString);
				//usado para acertar o nome das keycodes para setas e ctrl's
				if (teclaString == "uparrow")
					teclaString="up";
				// The names are mapped to the input-manager style ("right ctrl", "up") only so
				// they can be checked against the reserved list below.
				if (teclaString == "rightcontrol")
					teclaString="right ctrl";
				if (teclaString == "leftcontrol")
					teclaString="left ctrl";
				if (teclaString == "leftarrow")
					teclaString="left";
				if (teclaString == "downarrow")
					teclaString="down";
				if (teclaString == "rightarrow")
					teclaString="right";
				//Se for None, ou Escape e não for para souPausar, ou se os inputs forem WASD ou quaisquer das setas, não registrar as keycodes
				if (teclaString == "none" || teclaString == "escape" && !souPausar || teclaString == "w" || teclaString == "a" || teclaString == "s" || teclaString == "d"
				|| teclaString == "up" || teclaString == "down" || teclaString == "left" || teclaString == "right") //nao pode estar entre esses
					return;
					
				// Same swap as in the joystick branch, using the raw KeyCode rather than the
				// renamed string.
				if (atirar==teclaLida.keyCode)
					atirar=quemSouEu();
				if (pular==teclaLida.keyCode)
					pular=quemSouEu();
				if (itemExtra==teclaLida.keyCode)
					itemExtra=quemSouEu();
				if (trocarPersonagem==teclaLida.keyCode)
					trocarPersonagem=quemSouEu();
				if (pausar==teclaLida.keyCode)
					pausar=quemSouEu();
					
				if (souAtirar)
					atirar = teclaLida.keyCode;
				if (souPular)
					pular = teclaLida.keyCode;
				if (souItemExtra)
					itemExtra = teclaLida.keyCode;
				if (souTrocarPersonagem)
					trocarPersonagem = teclaLida.keyCode;												
				if (souPausar)
					pausar = teclaLida.keyCode;
				
				
				GameObject.Find("Menu Controles").GetComponent<ReativarMenuControles>().enabled=true;
				gameObject.SetActive(false);
			}
			teclaLida=null;
		}
	}
	//=====Retorna a tecla atualmente atribuída à ação selecionada=====//
	virtual public KeyCode quemSouEu()
	{
		// The first set flag wins, and KeyCode.None is returned when no flag is set. In that case
		// a swapped action ends up unbound.
		if (souAtirar) 
			return atirar;

		else if (souPular) 
			return pular;
		
		else if (souItemExtra) 
			return itemExtra;
			
		else if (souTrocarPersonagem) 
			return trocarPersonagem;
			
		else if (souPausar)
			return pausar;

		else
			return KeyCode.None;
	}
    //==========================================//

}
