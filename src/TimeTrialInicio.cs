/*
 * Starts a time trial when the Player collides with it. It sets the shared Relogio.timeTrialOn
 * flag, destroys objetosDestruir, activates objetosLigar and destroys itself one second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TimeTrialInicio : MonoBehaviour
{
    [HideInInspector] public int i;
    [HideInInspector] public int i2;
    [HideInInspector] public SpriteRenderer spriteRenderer;
    public int meuNumero;

    public GameObject[] objetosDestruir;
    public GameObject[] objetosLigar;

	public virtual void OnCollisionEnter(Collision hit)
	{
        if (hit.gameObject.tag == "Player")
        {
            StartCoroutine(timeTrialStart());
            // Collider and renderer go off at once so the pickup cannot trigger twice, while the
            // object lives long enough to play its sound.
            collider.enabled = false;
            renderer.enabled = false;
            audio.Play();
        }
	}
	
	public virtual IEnumerator timeTrialStart()
    {
        Relogio.timeTrialOn = true;

        for (i = 0; i < objetosDestruir.Length; i++)
            Destroy(objetosDestruir[i]);

        for (i = 0; i < objetosLigar.Length; i++)
            objetosLigar[i].SetActive(true);

        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
}
