/*
 * Runs an endless thunderstorm cycle on the child sprites. It pulses all of them between dark
 * greys a random number of times. It then plays one or two flashes, each raising the audio pitch,
 * showing the "Trovoada" renderer for 0.1 s and turning the sprites white. assinalarCor applies
 * one colour to every child.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Trovoes : MonoBehaviour
{    
    public GameObject trovoes;
    public GameObject escuro;
    [HideInInspector]
    public float randomNum;
    [HideInInspector]
    public GameObject trovoada;
    public SpriteRenderer[] fundos;
    [HideInInspector]
    public int i;
    [HideInInspector]
    public int i2;
    public virtual IEnumerator  Start (){
        trovoada = GameObject.Find("Trovoada");
        // fundos is filled once here, and assinalarCor relies on it matching the child count.
        fundos = new SpriteRenderer[transform.GetChildCount()];
        for(i= 0; i < transform.GetChildCount(); i++)
            fundos[i] = (SpriteRenderer)transform.GetChild(i).GetComponent(typeof(SpriteRenderer));
        while(true)
        {
            // Integer Random.Range excludes the max, so randomNum is 1, 2 or 3. The loop breaks
            // when i equals it, giving randomNum + 1 pulses with a one-second black pause between
            // them. For example, randomNum 2 gives three pulses and two pauses.
            randomNum = Random.Range(1,4);
            for(i  = 0; true; i ++)
            {
                assinalarCor(new Color(0.06f,0.06f,0.06f,1));				
                yield return new WaitForSeconds(0.2f);
                assinalarCor(new Color(0.12f,0.12f,0.12f, 1));				
                yield return new WaitForSeconds(0.2f);
                assinalarCor(new Color(0.06f,0.06f,0.06f,1));
                yield return new WaitForSeconds(0.2f);
                if(i == randomNum)
                {
                    break;			
                }
                assinalarCor(new Color(0, 0, 0, 1));
                yield return new WaitForSeconds(1);  
            }
            
            // This time randomNum is 1 or 2, the number of flashes.
            randomNum = Random.Range(1,3);
            // Base pitch falls between 0.2 and 0.4, and each flash adds 0.1 before playing, so the
            // first flash sounds at 0.3 to 0.5.
            audio.pitch = 0.2f + Random.value * 0.2f;
            for(i = 0; i < randomNum; i ++)
            {
                assinalarCor(new Color(0, 0, 0, 1));
                audio.pitch = audio.pitch + 0.1f;
                audio.Play();
                trovoada.renderer.enabled = true;
                yield return new WaitForSeconds(0.1f);	
                trovoada.renderer.enabled = false;
                assinalarCor(new Color(1, 1, 1, 1));
                yield return new WaitForSeconds(0.1f);	
                assinalarCor(new Color(0, 0, 0, 1));
                yield return new WaitForSeconds(0.2f);
            }
        }
    }
    /// <summary>
    /// Uses its own counter i2 so it leaves i alone, since Start's loops hold i across yields.
    /// </summary>
    public virtual void  assinalarCor ( Color cor  ){
        for (i2 = 0; i2 < transform.GetChildCount(); i2++)
            fundos[i2].color = cor;
    }
}
