/*
 * Replays the attached audio source every tempo seconds, with each coroutine run starting the next
 * run after its wait.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SoundRepeat : MonoBehaviour
{
    public float tempo;

    public void Start()
    {
        StartCoroutine(SoundEffect());
    }

    public IEnumerator SoundEffect()
    {
        audio.Play();
        yield return (new WaitForSeconds(tempo));
        Next();
    }

    public void Next()
    {
        StartCoroutine(SoundEffect());
    }
}
