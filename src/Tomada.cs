	/*
	 * Runs an endless firing cycle each time the object is enabled. After 0.4 s plus delay, each
	 * cycle waits tempo, blinks luz three times, shows raio for 0.4 s, turns luz and raio off and
	 * starts again from DelayTime.
	 */
	using UnityEngine;
using System.Collections;

[System.Serializable]
public class Tomada : MonoBehaviour
{
    public float delay;
    public float tempo;
    public GameObject luz;
    public GameObject raio;

    [HideInInspector] public int i;

    #region Metodos

    public virtual void OnEnable()
    {
        StartCoroutine(DelayComeco());
    }

	public virtual IEnumerator  DelayComeco()
	{
        yield return new WaitForSeconds(0.4f);
		yield return new WaitForSeconds(delay);
		StartCoroutine(DelayTime());
	}
	
	public virtual IEnumerator  DelayTime()
	{
        yield return new WaitForSeconds(tempo);
		StartCoroutine(Fire());
	}
	
	public virtual IEnumerator  Fire()
	{
        // Three off-on blinks of 0.15 s per half take 0.9 s, so with tempo 2 one full cycle lasts
        // 2 + 0.9 + 0.4 = 3.3 s.
        for (i = 0; i < 3; i++)
        {
            luz.SetActive(false);
            yield return new WaitForSeconds(0.15f);
            luz.SetActive(true);
            yield return new WaitForSeconds(0.15f);
        }

		StartCoroutine(RaioDelay());
	}
	
	public virtual IEnumerator RaioDelay()
	{
        raio.SetActive(true);
		yield return new WaitForSeconds(0.4f);
		raio.SetActive(false);
		luz.SetActive(false);
		StartCoroutine(DelayTime());
	}
	#endregion
}
