/*
 * Sets the frame rate to 60 and fills the static Controles key bindings. When nothing is saved for
 * "atirar" and exactly one joystick is reported, it applies a joystick layout. Any binding saved
 * in PlayerPrefs as a KeyCode name then overrides its current value.
 */
using UnityEngine;
[System.Serializable]
public class carregarControles : MonoBehaviour
{
    public virtual void Start()
    {
        Application.targetFrameRate = 60;
        //SE NÃO FOI AINDA DEFINIDO NENHUM CONTROLE
        if(PlayerPrefs.GetString("atirar") == string.Empty && Input.GetJoystickNames().Length == 1)
            {
                Controles.atirar = KeyCode.JoystickButton2;
                Controles.pular = KeyCode.JoystickButton0;
                Controles.itemExtra = KeyCode.JoystickButton1;
                Controles.trocarPersonagem = KeyCode.JoystickButton3;
                Controles.pausar = KeyCode.JoystickButton7;
            }
        // GetString returns an empty string for a missing key, so unset bindings keep their
        // values. Enum.Parse throws on a name that is not a KeyCode member.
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
