/*
 * Animates a boss health bar through the height of the HealthPretoBoss object. Start slows time to
 * 0.01 and shrinks that height by 3 per step with a sound, then restores time. Every 0.2 seconds
 * after that, it sets the height from the life lost across the EnemyHit components on objetosVida,
 * where destroyed entries count as zero.
 */
using UnityEngine;
using System.Collections;

public class BossBar : MonoBehaviour
{
	[HideInInspector]
	public GameObject preto;
	public GameObject[] objetosVida;
	[HideInInspector]
	public float multiplicador;
	[HideInInspector]
	public float vidaInicial;
	[HideInInspector]
	public float vidaAtual;
	[HideInInspector]
	public float originalScaleY;
	[HideInInspector]
	public GameObject audioObj;
	[HideInInspector]
	public GameObject player;
	[HideInInspector]
	public int i;
	public IEnumerator Start ()
	{
		preto = GameObject.Find ("HealthPretoBoss");
		originalScaleY = preto.transform.localScale.y;
		audioObj = GameObject.Find ("Audio1");
		// WaitForSeconds runs on scaled time, so at 0.01 each 0.00095-second wait lasts about
		// 0.095 real seconds.
		Time.timeScale = 0.01f;
		Vector3 scale;
		while (preto.transform.localScale.y > 1) {
			yield return new WaitForSeconds (0.00095f);
			audioObj.audio.PlayOneShot (audio.clip);
			scale = preto.transform.localScale;
			scale.y -= 3;
			preto.transform.localScale = scale;
		}
		scale = preto.transform.localScale;
		scale.y = 0;
		preto.transform.localScale = scale;
		Time.timeScale = 1;
		i = 0;
		for (; i<objetosVida.Length; i++)
			vidaInicial += ((EnemyHit)(objetosVida [i].GetComponent (typeof(EnemyHit)))).life;
		multiplicador = (originalScaleY - 2) / vidaInicial;
		while (preto.transform.localScale.y < originalScaleY) {
			vidaAtual = 0;
			i = 0;
			for (; i<objetosVida.Length; i++)
				if (objetosVida [i] != null)
					vidaAtual += ((EnemyHit)(objetosVida [i].GetComponent (typeof(EnemyHit)))).life;
			// The mapped height stops 2 units short of originalScaleY, so no life left ends the loop.
			if (vidaAtual <= 0)
				break;
			scale = preto.transform.localScale;
			// Example: originalScaleY 50 and 24 starting life give a multiplier of 2; with 18 life
			// left the height becomes floor(12) + 0.05 = 12.05.
			scale.y = Mathf.FloorToInt ((vidaInicial - vidaAtual) * multiplicador) + 0.05f;
			preto.transform.localScale = scale;
			yield return new WaitForSeconds (0.2f);
		}
		scale = preto.transform.localScale;
		scale.y = originalScaleY;
		preto.transform.localScale = scale;
	}
}
