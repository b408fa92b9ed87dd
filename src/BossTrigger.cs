/*
 * On Player contact, disables its collider, destroys each of objetosDestruir with an explosion,
 * one per frame, then waits tempo and activates chefe. With both music objects set, Update fades
 * normalMusic by a third of full volume per second, boss music starts 3.5 seconds later and the
 * trigger destroys itself.
 */
using UnityEngine;
using System.Collections;

public class BossTrigger : MonoBehaviour
{

	public GameObject[] objetosDestruir;
	public GameObject chefe;
	public GameObject normalMusic;
	public GameObject bossMusic;
	[HideInInspector]
	public bool musicShift;
	public float tempo;
	public GameObject explosao;
	[HideInInspector]
	public int i;

	public IEnumerator OnCollisionEnter (Collision hit)
	{
		if (hit.gameObject.tag == "Player") {
			collider.enabled = false;
			for (i = 0; i<objetosDestruir.Length; i++) {
				Instantiate (explosao, objetosDestruir [i].transform.position, Quaternion.Euler (Vector3.zero));
				Destroy (objetosDestruir [i]);
				yield return 0;
			}
			yield return new WaitForSeconds (tempo);
			chefe.SetActive (true);
			if (normalMusic != null && bossMusic != null) {
				musicShift = true;
				yield return new WaitForSeconds(3.5f);
				bossMusic.SetActive (true);
				Destroy(gameObject);
			}
		}
	}

	public void Update ()
	{
        if(musicShift)
            normalMusic.audio.volume -= Time.deltaTime/3;
    }
}
