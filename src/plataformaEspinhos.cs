/*
 * Moves the object vertically at movimento units per second in Update. The Begin coroutine,
 * restarted on each enable, sets the speed: it restores the starting height, waits, starts the
 * motion, and reverses it at limiteMin and limiteMax with a one-second stop at each end.
 * CameraOrto's Shake runs while the object moves. OnDisable stops the shake and puts the camera
 * back at its recorded height.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class plataformaEspinhos : MonoBehaviour {

	public float limiteMax;
	public float limiteMin;
	public float movimento;
	public bool dontShakeCamera;
	public bool voltarAoInicioAposMorrer;
	public float delay;

	[HideInInspector]
	public float movimentoOriginal;
	[HideInInspector]
	public float originalY;
	[HideInInspector]
	public float originalCamY;
	[HideInInspector]
	public float myY;

	public void Start (){
		myY = transform.position.y;
		movimentoOriginal = movimento;
		// Update keeps the object still until Begin restores movimentoOriginal.
		movimento = 0;
	}

	public void OnEnable (){
		// Stopping first keeps repeated enables from running two Begin loops at once.
		StopAllCoroutines();
		StartCoroutine(Begin());
	}

	public IEnumerator Begin (){
		// The first OnEnable comes before Start, so waiting one frame lets Start record myY before
		// it is used.
		yield return null;
		movimento = 0;
		Vector3 position = transform.position;
		position.y = myY;
		transform.position = position;
		// Motion starts 2.8 + delay seconds after enabling. The camera height is recorded at 1.8
		// seconds, before any shake from this object.
		yield return new WaitForSeconds( 1.8f);
		originalCamY = GameObject.Find("CameraOrto").transform.position.y;
		yield return new WaitForSeconds( delay);
		yield return new WaitForSeconds( 1);
		movimento = movimentoOriginal;
		while (enabled) {
			if (!dontShakeCamera){
				(GameObject.Find("CameraOrto").GetComponent(typeof (Shake)) as Shake).enabled = true;
			}
			// The limits are checked against localPosition, while Update moves the world position.
			// With movimentoOriginal -2 and limiteMin 0, the object falls until y drops below 0,
			// pauses one second, then rises at 2.
			if (!(movimento >= 0)) {
				if (!(transform.localPosition.y >= limiteMin)) {
					movimento = 0;
					(GameObject.Find("CameraOrto").GetComponent(typeof (Shake)) as Shake).enabled = false;
					if (!dontShakeCamera){
						Vector3 camPos = GameObject.Find("CameraOrto").transform.position;
						camPos.y = originalCamY;
						GameObject.Find("CameraOrto").transform.position = camPos;
					}
					yield return new WaitForSeconds( 1);
					movimento = Mathf.Abs(movimentoOriginal);
				}
			}
			if (!(movimento <= 0)) {
				if (!(transform.localPosition.y <= limiteMax)) {
					movimento = 0;
					(GameObject.Find("CameraOrto").GetComponent(typeof (Shake)) as Shake).enabled = false;
					if (!dontShakeCamera){
						Vector3 camPos = GameObject.Find("CameraOrto").transform.position;
						camPos.y = originalCamY;
						GameObject.Find("CameraOrto").transform.position = camPos;
					}
					yield return new WaitForSeconds( 1);
					movimento = - Mathf.Abs(movimentoOriginal);
				}
			}
			// Limits are checked only every 0.3 seconds, so the object can pass a limit by about
			// 0.3 × |movimento| (0.6 units at speed 2).
			yield return new WaitForSeconds( 0.3f);
		}
	}

	public void OnDisable (){
		(GameObject.Find("CameraOrto").GetComponent(typeof (Shake)) as Shake).enabled = false;
		if (!dontShakeCamera){
			Vector3 camPos = GameObject.Find("CameraOrto").transform.position;
			camPos.y = originalCamY;
			GameObject.Find("CameraOrto").transform.position = camPos;
		}
	}

	public void Update (){
		Vector3 position = transform.position;
		position.y += movimento * Time.deltaTime;
		transform.position = position;
	}

}
