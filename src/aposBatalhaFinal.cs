/*
 * Polls every 0.3 s until a Player-tagged object is on layer 9. It then sets that player's z scale
 * to 1, or to -1 when the player is right of textoFinal, and shows textoFinal.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class aposBatalhaFinal : MonoBehaviour
{
    public GameObject textoFinal;
    public virtual IEnumerator  Start (){
        while(true)
        {
            yield return new WaitForSeconds(0.3f);
            if(GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("Player").layer == 9)
                break;
        }
        // Resetting z to 1 first means the player's earlier sign never carries over. For example,
        // a player at x 10 with the text at x 5 ends with z -1.
        Vector3 escala = GameObject.FindWithTag("Player").transform.localScale;
        escala.z = 1;
        GameObject.FindWithTag("Player").transform.localScale = escala;
        if(GameObject.FindWithTag("Player").transform.position.x > textoFinal.transform.position.x)
        {
            escala = GameObject.FindWithTag("Player").transform.localScale;
            escala.z = -1;
            GameObject.FindWithTag("Player").transform.localScale = escala;
        }
        textoFinal.SetActive(true);
    }
}
