/*
 * Polls every 0.4 seconds until cabecaChefe is destroyed and then starts the lava's Move. After
 * that it waits for a Player-tagged object and replaces both platforms with explosions, destroying
 * the lava and platform objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DesativadorFaseFogo : MonoBehaviour {

	public GameObject cabecaChefe;
	public Transform lava;
	public GameObject explosao;
	public GameObject plataformaLava;
	public Transform plataforma1;
	public Transform plataforma2;

	public IEnumerator Start () {
		// A destroyed Unity object compares equal to null, so the loop ends once the head is
		// destroyed.
		while(cabecaChefe != null)
			yield return new WaitForSeconds(0.4f);

		yield return new WaitForSeconds(1);

		((Move)lava.gameObject.GetComponent(typeof(Move))).enabled = true;

		yield return new WaitForSeconds(0.5f);

		while(GameObject.FindWithTag("Player") == null)
			yield return new WaitForSeconds(2);

		Instantiate(explosao, plataforma1.position, Quaternion.Euler(Vector3.zero));
		Instantiate(explosao, plataforma2.position, Quaternion.Euler(Vector3.zero));

		// The player's parent is unparented here, not the player itself, so the player must have a
		// parent at this point.
		GameObject.FindWithTag("Player").transform.parent.transform.parent = null;

		Destroy(lava.gameObject);
		Destroy(plataforma1.gameObject);
		Destroy(plataforma2.gameObject);
		Destroy(plataformaLava);
	}
}
