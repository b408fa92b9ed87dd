/*
 * Drives a boss health bar in one coroutine: it first shrinks preto's height in 3-unit steps with
 * a sound on each step, then grows that height with the damage dealt to the object named
 * PontoFraco until it is back at its starting height.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FireBossBar : MonoBehaviour
{
	public GameObject preto;

	public GameObject objetosVida;

	public float multiplicador;

	public float vidaInicial;

	public float vidaAtual;

	public float originalScaleY;

	public GameObject audioObj;

	public GameObject player;

	public int i;

	public virtual IEnumerator Start()
	{
		originalScaleY = preto.transform.localScale.y;
		audioObj = GameObject.Find("Audio1");
		// WaitForSeconds counts scaled time, so at 0.01 each 0.00095-second wait below lasts about
		// 0.095 real seconds.
		Time.timeScale = 0.01f;
		while (preto.transform.localScale.y > 1f)
		{
			yield return new WaitForSeconds(0.00095f);
			audioObj.audio.PlayOneShot(audio.clip);
			preto.transform.localScale = new Vector3(preto.transform.localScale.x, preto.transform.localScale.y - 3f, preto.transform.localScale.z);
		}
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, 0f, preto.transform.localScale.z);
		Time.timeScale = 1f;
		vidaAtual = vidaInicial;
		multiplicador = originalScaleY / vidaInicial;
		while (preto.transform.localScale.y < originalScaleY)
		{
			objetosVida = null;
			if (GameObject.Find("PontoFraco") != null)
			{
				objetosVida = GameObject.Find("PontoFraco");
			}
			if (objetosVida != null)
			{
				vidaAtual = 0f;
				vidaAtual += ((EnemyHit)objetosVida.GetComponent(typeof(EnemyHit))).life;
			}
			// If PontoFraco is not found, the last life read is kept. With originalScaleY 90 and
			// vidaInicial 100, multiplicador is 0.9, so a life of 40 gives (100 - 40) * 0.9 = 54.
			preto.transform.localScale = new Vector3(preto.transform.localScale.x, (vidaInicial - vidaAtual) * multiplicador, preto.transform.localScale.z);
			yield return new WaitForSeconds(0.2f);
		}
		preto.transform.localScale = new Vector3(preto.transform.localScale.x, originalScaleY, preto.transform.localScale.z);
	}
}
