/*
 * Waits 1.8 seconds after starting, then loads the SaveGame scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SairDoQG : MonoBehaviour
{  
    public IEnumerator Start()
	{
		yield return new WaitForSeconds(1.8f);
		Application.LoadLevel("SaveGame");
	}
}
