/*
 * Picks which of three character visuals to show at scene start, either from
 * CharacterStats.firstNumber or from the name of the Player-tagged object. With objetosDiferentes
 * set, the matching object is activated and Start returns; otherwise all three renderers are
 * hidden and the matching ones re-enabled.
 */
using UnityEngine;

[System.Serializable]
public class AtualCharacterSprite : MonoBehaviour
{

    [HideInInspector]
    public GameObject player;
    public bool deAcordoComFirstChar;
    public bool deAcordoComAtual;
    public bool objetosDiferentes;
    public GameObject afonso;
    public GameObject didi;
    public GameObject beto;

    void Start()
    {
        Debug.Log(CharacterStats.firstNumber);
        // Hiding happens only in shared-renderer mode; in separate-object mode nothing is
        // deactivated here, so any of the three already active stays visible.
        if (objetosDiferentes == false)
        {
            afonso.renderer.enabled = false;
            didi.renderer.enabled = false;
            beto.renderer.enabled = false;
        }

        // Values 0, 1 and 2 select afonso, didi and beto; any other value shows nothing in this
        // block.
        if (deAcordoComFirstChar == true)
        {
            if (CharacterStats.firstNumber == 0)
            {
                if (objetosDiferentes == true)
                {
                    afonso.SetActive(true);
                    // Returning here also skips the Player-name check below.
                    return;
                }
                else
                {
                    afonso.renderer.enabled = true;
                }
            }


            if (CharacterStats.firstNumber == 1)
            {
                if (objetosDiferentes == true)
                {
                    didi.SetActive(true);
                    return;
                }
                else
                {
                    didi.renderer.enabled = true;
                }
            }


            if (CharacterStats.firstNumber == 2)
            {
                if (objetosDiferentes == true)
                {
                    beto.SetActive(true);
                    return;
                }
                else
                {
                    beto.renderer.enabled = true;
                }
            }
        }

        // Reached unless the block above returned, so with both flags set and objetosDiferentes
        // false two renderers can end up enabled.
        if (deAcordoComAtual == true && GameObject.FindWithTag("Player") != null)
        {
            player = GameObject.FindWithTag("Player");

            // While the player rides the robot, the rider stored on RoboMontariaController
            // supplies the name instead.
            if (player.name == "RoboMontaria")
                player = (player.GetComponent("RoboMontariaController") as RoboMontariaController).player;

            if (player.name == "Afonso")
            {
                if (objetosDiferentes == true)
                {
                    afonso.SetActive(true);
                    return;
                }
                else
                {
                    afonso.renderer.enabled = true;
                }
            }


            if (player.name == "Didi")
            {
                if (objetosDiferentes == true)
                {
                    didi.SetActive(true);
                    return;
                }
                else
                {
                    didi.renderer.enabled = true;
                }
            }


            if (player.name == "Beto")
            {
                if (objetosDiferentes == true)
                {
                    beto.SetActive(true);
                }
                else
                {
                    beto.renderer.enabled = true;
                }
            }
        }
    }
}
