/*
 * Makes a tower turn toward the player when enabled and then fire a projectile in that direction
 * at a fixed interval, blinking a flash object three times before each shot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CannonTower : MonoBehaviour
{
	public float tempo;
	public float delay;

	[HideInInspector]
	public GameObject balaAtual;
	public GameObject flash;
	[HideInInspector]
	public float i;
	public GameObject bala;
	
	public void OnEnable() {
		// Positive scale x is the default facing; when the player is further along +x, scale x
		// becomes negative.
		if(GameObject.FindWithTag("Player") != null)  
		{
            Vector3 escala = transform.localScale;
            escala.x = Mathf.Abs(transform.localScale.x);
            transform.localScale = escala;

            if(GameObject.FindWithTag("Player").transform.position.x >transform.position.x)
            {
                 escala = transform.localScale;
                 escala.x = -Mathf.Abs(transform.localScale.x);
                 transform.localScale = escala;
            }
        }

        flash.SetActive(false);
        StartCoroutine(Loop());
	}
	
	public IEnumerator Loop() {
		// delay lets towers be staggered; the extra 0.5 seconds applies to all.
		yield return new WaitForSeconds(delay + 0.5f);
		while(enabled) {
			i = 0;
			// Three off-on blinks of 0.2 seconds each, 0.6 seconds in all.
			while (i<3)
			{
				flash.SetActive(false);
				yield return new WaitForSeconds(0.1f);
				flash.SetActive(true);
				yield return new WaitForSeconds(0.1f);
				++i;
			}
			flash.SetActive(false);
			// The sign of negated scale x gives the facing: scale x -1 spawns the projectile 1.5
			// units toward +x, one unit nearer in z, and sets its speed to +8.
			balaAtual = (GameObject)Instantiate(bala, transform.position + new Vector3(Mathf.Sign(-transform.localScale.x)*1.5f, 0, -1), Quaternion.Euler(Vector3.zero));
			Vector3 escalaBala = balaAtual.transform.localScale;
			escalaBala.x = transform.localScale.x;
			balaAtual.transform.localScale = escalaBala;
			balaAtual.GetComponent<Move>().movement.x = Mathf.Sign(-transform.localScale.x) * 8;
			yield return new WaitForSeconds(tempo);
		}
	}

}
