/*
 * After a one-second delay, disables the CameraTerminator box collider and enables the
 * PlataformaQueDesce collider and MoveUntil component, then one second later enables LavaSobe.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TerminatorDeathFireLevel : MonoBehaviour {

	public IEnumerator  Start (){
		
		// Start runs as a coroutine, so these waits delay the steps below.
		yield return new WaitForSeconds (1);

		//disable the collider
		(GameObject.Find ("CameraTerminator").GetComponent (typeof(BoxCollider)) as BoxCollider).enabled = false;
		(GameObject.Find ("PlataformaQueDesce").GetComponent (typeof(BoxCollider)) as BoxCollider).enabled = true;
		(GameObject.Find ("PlataformaQueDesce").GetComponent (typeof(MoveUntil)) as MoveUntil).enabled = true;


		//wait and the lava sobe
		yield return new WaitForSeconds (1);
		(GameObject.Find ("LavaSobe").GetComponent (typeof(LavaSobe)) as LavaSobe).enabled = true;
		
	}
}
