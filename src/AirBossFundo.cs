/*
 * Whenever it becomes visible, parents itself to CameraOrto and enables its Move and FlyBlade
 * components.
 */
using UnityEngine;

[System.Serializable]
public class AirBossFundo : MonoBehaviour {
	
	void OnBecameVisible () {
		transform.parent=GameObject.Find("CameraOrto").transform;
		GetComponent<Move>().enabled=true;
		GetComponent<FlyBlade>().enabled=true;
	}
}
