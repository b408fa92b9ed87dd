/*
 * Destroys its object once no camera sees its renderer.
 */
using UnityEngine;

[System.Serializable]
public class offScreenDestroy : MonoBehaviour {

	public void  OnBecameInvisible (){
		
		if (!renderer.isVisible)
		Destroy(gameObject);
		
	}
}
