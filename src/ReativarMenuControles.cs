/*
 * Refreshes the menu's control labels from the Controles bindings each time the component is
 * enabled and plays a sound. After a short wait it hands control back to MainMenu and disables
 * itself, so a later enable runs the whole sequence again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ReativarMenuControles : MonoBehaviour
{

    public virtual void OnEnable()
    {
        StartCoroutine(Reativando());
    }

    public virtual IEnumerator Reativando()
    {
        (GameObject.Find("atirarText").GetComponent(typeof(TextMesh)) as TextMesh).text = Controles.atirar.ToString().ToUpper();
        (GameObject.Find("pularText").GetComponent(typeof(TextMesh)) as TextMesh).text = Controles.pular.ToString().ToUpper();
        (GameObject.Find("pausarText").GetComponent(typeof(TextMesh)) as TextMesh).text = Controles.pausar.ToString().ToUpper();
        (GameObject.Find("trocarPersonagemText").GetComponent(typeof(TextMesh)) as TextMesh).text = Controles.trocarPersonagem.ToString().ToUpper();
        (GameObject.Find("itemExtraText").GetComponent(typeof(TextMesh)) as TextMesh).text = Controles.itemExtra.ToString().ToUpper();


        audio.Play();
        // When the time scale is anything other than 1, a far shorter wait is requested.
        if (Time.timeScale == 1) yield return new WaitForSeconds(0.3f);
        else yield return new WaitForSeconds(0.00004f);
        (GetComponent(typeof(MainMenu)) as MainMenu).enabled = true;
        MainMenu.stopMoving = false;
        this.enabled = false;

    }
}
