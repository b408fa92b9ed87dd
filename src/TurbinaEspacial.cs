/*
 * Fires fireball bursts forever after an initial delay. Each burst spawns numeroTiros copies of
 * bolaFogo, one every tempoEntreTiros, then waits tempoEntreJorradas. Shots are skipped while the
 * renderer is off screen unless atirarMesmoSemVer is set, in which case the ball's
 * offScreenDestroy is disabled. The direction flags set a horizontal Move speed. With neither
 * flag, the ball is jittered sideways and offset vertically by the turbine's scale.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class TurbinaEspacial : MonoBehaviour
{    
    public float delay;
    public float tempoEntreJorradas;
    public float tempoEntreTiros;
    public int numeroTiros;
    public GameObject bolaFogo;
    public bool atirarMesmoSemVer;
    public bool direita;
    public bool esquerda;	
    [HideInInspector]
    public GameObject bolaFogoAtual;
    [HideInInspector]
    public int i;
    public virtual IEnumerator  Start (){
        yield return new WaitForSeconds(delay);    
        while(true)
        {
            for(i = 0; i < numeroTiros; i ++)
            {
                // A skipped shot still waits tempoEntreTiros, so burst timing is unchanged.
                if(renderer.isVisible || atirarMesmoSemVer)
                {
                    bolaFogoAtual =  (GameObject)GameObject.Instantiate(bolaFogo, transform.position , Quaternion.Euler(Vector3.zero));
                    if(atirarMesmoSemVer)
                        ((offScreenDestroy)bolaFogoAtual.GetComponent(typeof(offScreenDestroy))).enabled = false;
                    if(!direita && !esquerda)
                    {
                        // The x offset is -0.4 plus Random.value, so it falls between -0.4 and
                        // 0.6. The y offset is -localScale.y, so a turbine with negative y scale
                        // places the ball above itself and flips its vertical movement.
                        bolaFogoAtual.transform.position = new Vector3(bolaFogoAtual.transform.position.x + (-0.4f + Random.value), bolaFogoAtual.transform.position.y + -transform.localScale.y, bolaFogoAtual.transform.position.z);
                        if(!(transform.localScale.y >= 0))
                            ((Move)bolaFogoAtual.GetComponent(typeof(Move))).movement.y = ((Move)bolaFogoAtual.GetComponent(typeof(Move))).movement.y * -1;
                    }
                    // If both flags are set, esquerda is applied last and wins.
                    if(direita)
                        ((Move)bolaFogoAtual.GetComponent(typeof(Move))).movement = new Vector3(20,0,0);
                    if(esquerda)
                        ((Move)bolaFogoAtual.GetComponent(typeof(Move))).movement = new Vector3(-20,0,0);
                }
                yield return new WaitForSeconds(tempoEntreTiros);
            }
            yield return new WaitForSeconds(tempoEntreJorradas);
        }
    }
}
