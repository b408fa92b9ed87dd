/*
 * Flickers this object's renderer in an endless cycle. DelayTime keeps it hidden for delay
 * seconds, then flickers it and hands over to BlackTime. BlackTime keeps it shown for tempo
 * seconds, then flickers it and hands back. With the values set in Start one cycle lasts 1 + 0.4 +
 * 5 + 0.4 = 6.8 s.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BlackOut : MonoBehaviour
{
    /// <summary>
    /// Static, so all instances share delay and tempo, and each write is read at the next wait.
    /// </summary>
    [NonSerialized]
    public static float delay;
    [NonSerialized]
    public static float tempo;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        delay = 1;
        tempo = 5;
        // Each coroutine starts the other at its end, so only one of them runs at any time.
        StartCoroutine_Auto(DelayTime());
    }

    public virtual IEnumerator DelayTime()
    {
        renderer.enabled = false;
        yield return new WaitForSeconds(delay);
        renderer.enabled = true;
        yield return new WaitForSeconds(0.1f);
        renderer.enabled = false;
        yield return new WaitForSeconds(0.1f);
        renderer.enabled = true;
        yield return new WaitForSeconds(0.1f);
        renderer.enabled = false;
        yield return new WaitForSeconds(0.1f);
        renderer.enabled = true;
        StartCoroutine_Auto(BlackTime());
    }

    public virtual IEnumerator BlackTime()
    {
        renderer.enabled = true;
        yield return new WaitForSeconds(tempo);
        renderer.enabled = false;
        yield return new WaitForSeconds(0.1f);
        renderer.enabled = true;
        yield return new WaitForSeconds(0.1f);
        renderer.enabled = false;
        yield return new WaitForSeconds(0.1f);
        renderer.enabled = true;
        yield return new WaitForSeconds(0.1f);
        renderer.enabled = false;
        StartCoroutine_Auto(DelayTime());
    }
}
