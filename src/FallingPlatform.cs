using UnityEngine;

/// <summary>
/// Sits disabled on a platform of the giant robot fight. RoboGiganteTrigger enables it together
/// with the platform's Move, which makes it fall, and Shake; once no camera sees the falling
/// platform any more, it is removed.
/// </summary>
[System.Serializable]
public class FallingPlatform : MonoBehaviour {

	public void  OnBecameInvisible (){
		
		if (enabled)
		Destroy(gameObject);
		
	}
}
