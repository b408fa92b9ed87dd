/*
 * Hides the cursor and loads each key binding saved in PlayerPrefs as a KeyCode name into
 * Controles. Unlike carregarControles, it sets no frame rate and no joystick layout.
 */
using UnityEngine;
[System.Serializable]
public class carregarControlesInicio : MonoBehaviour
{
    public virtual void  Start (){
        Screen.showCursor = false;
        // A missing key reads as empty and leaves that binding as it is. A name that is not a
        // KeyCode member makes Enum.Parse throw.
        if(PlayerPrefs.GetString("atirar") != string.Empty)
            Controles.atirar = (KeyCode) System.Enum.Parse (typeof(KeyCode), PlayerPrefs.GetString("atirar"));
        if(PlayerPrefs.GetString("pular") != string.Empty)
            Controles.pular = (KeyCode) System.Enum.Parse (typeof(KeyCode), PlayerPrefs.GetString("pular"));
        if(PlayerPrefs.GetString("pausar") != string.Empty)
            Controles.pausar = (KeyCode) System.Enum.Parse (typeof(KeyCode), PlayerPrefs.GetString("pausar"));
        if(PlayerPrefs.GetString("trocarPersonagem") != string.Empty)
            Controles.trocarPersonagem = (KeyCode)System.Enum.Parse (typeof(KeyCode), PlayerPrefs.GetString("trocarPersonagem"));
        if(PlayerPrefs.GetString("itemExtra") != string.Empty)
            Controles.itemExtra = (KeyCode) System.Enum.Parse (typeof(KeyCode), PlayerPrefs.GetString("itemExtra"));
    }
}
