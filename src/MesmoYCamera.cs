using UnityEngine;

/// <summary>
/// Keeps this object's Y at a fixed offset from the CameraOrto object. X and Z are left unchanged.
/// </summary>
public class MesmoYCamera : MonoBehaviour {

	public Transform cameraOrto, meuTransform;
	public float diferenca;

	// Use this for initialization
	public virtual void  Start (){
		meuTransform = transform;
		// Finds the camera once, so it must exist when Start runs.
		cameraOrto = GameObject.Find ("CameraOrto").transform;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		Vector3 pos = meuTransform.position;
		pos.y = cameraOrto.position.y + diferenca;
		meuTransform.position = pos;
	}
}
