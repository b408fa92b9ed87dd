/*
 * Time-trial clock that counts seconds and minutes in static fields and asks mostrador to redraw
 * once a second unless stop is set. In the optimusLevel2 instance the object is destroyed when
 * time trial is off. Otherwise the count carries over from the previous level instead of being
 * reset.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Relogio : MonoBehaviour
{

    [System.NonSerialized]
    public static bool timeTrialOn;
    [System.NonSerialized]
    public static int segundos;
    [System.NonSerialized]
    public static int minutos;
    [System.NonSerialized]
    public static bool stop;
    public mostradorTempo mostrador;
    public bool optimusLevel2;

    public virtual IEnumerator Start()
    {
        if (optimusLevel2)
            if (timeTrialOn == false) Destroy(gameObject);
            else
            {
                Debug.Log("atualizei");
                mostrador.StartCoroutine("Atualizar");
                (GameObject.Find("Fim1").GetComponent(typeof(TransisaoFaseMoto)) as TransisaoFaseMoto).nextLevel = "SaveGame";
            }

        if (!optimusLevel2)
        { segundos = 0; minutos = 0; }
        stop = false;
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (!stop)
            {
                segundos++;
                if (segundos == 60)
                {
                    minutos++;
                    // At 60 minutes the loop ends and the display is pinned to 59:59.
                    if (minutos == 60) { break; }
                    segundos = 0;
                }
                mostrador.StartCoroutine("Atualizar");
            }
        }
        minutos = 59;
        segundos = 59;
        mostrador.StartCoroutine("Atualizar");
    }


}
