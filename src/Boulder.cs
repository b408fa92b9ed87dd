/*
 * Serves as both spawner and falling boulder, depending on caller. A caller starts Loop on enable
 * and waits 2 seconds. Each cycle it then waits tempo and spawns three boulders 1 to 2 seconds
 * apart, handing each posisaoAdicional as extra; disabling it stops the loop. A non-caller places
 * itself at an offset from CameraOrto, drifts down at 1 unit per second for a second, then enables
 * its collider and falls at 10.
 */
using UnityEngine;
using System.Collections;

public class Boulder : MonoBehaviour
{
	public bool caller;
	public GameObject boulder;
	public float tempo;
	public float posisaoAdicional;
	[HideInInspector]
	public GameObject boulderAtual;
	[HideInInspector]
	public float extra;
	[HideInInspector]
	public GameObject cameraOrto;
	[HideInInspector]
	public float movement;
	public void OnEnable ()
	{
		StartCoroutine (Loop ());
	}
	public void OnDisable ()
	{
		StopAllCoroutines ();
	}
	public IEnumerator Loop ()
	{
		if (caller && enabled) {
			yield return new WaitForSeconds (2f);
			while (enabled) {
				yield return new WaitForSeconds (tempo);
				boulderAtual = (GameObject)(Instantiate (boulder, transform.position, Quaternion.Euler (Vector3.zero)));
				((Boulder)(boulderAtual.GetComponent (typeof(Boulder)))).extra = posisaoAdicional;
				yield return new WaitForSeconds (1 + Random.value);
				boulderAtual = (GameObject)(Instantiate (boulder, transform.position, Quaternion.Euler (Vector3.zero)));
				((Boulder)(boulderAtual.GetComponent (typeof(Boulder)))).extra = posisaoAdicional;
				yield return new WaitForSeconds (1 + Random.value);
				boulderAtual = (GameObject)(Instantiate (boulder, transform.position, Quaternion.Euler (Vector3.zero)));
				((Boulder)(boulderAtual.GetComponent (typeof(Boulder)))).extra = posisaoAdicional;
			}
		}
		// Waits a frame: the spawner sets extra only once Instantiate has run this far.
		yield return null;
		cameraOrto = GameObject.Find ("CameraOrto");
		// Random.Range with ints gives -4 to 5; with the camera at (10, 0, -10), a roll of 2 and
		// extra 3, the boulder starts at (15, 7, 7).
		transform.position = cameraOrto.transform.position + new Vector3 (Random.Range (-4, 6) + extra, 7, 17);
		movement = -1;
		yield return new WaitForSeconds(1);
		collider.enabled = true;
		movement = -10;
	}
	public void Update ()
	{
		if (caller == false) {
			Vector3 position = transform.position;
			position.y += movement * Time.deltaTime;
			transform.position = position;
		}
	}
}
