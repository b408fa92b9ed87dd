/*
 * Shake sets the static NewCameraMovement.shake flag. RestartAnimations moves this object one unit
 * toward negative x.
 */
using UnityEngine;

[System.Serializable]
public class DalekEmperor : MonoBehaviour {

	public void Start () {

	}

	public void Shake () {
		NewCameraMovement.shake = true;
	}

	public void RestartAnimations () {
		Vector3 position = transform.position;
		position.x -= 1;
		transform.position = position;
	}
}
