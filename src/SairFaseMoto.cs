/*
 * Plays its sound two seconds after starting.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SairFaseMoto : MonoBehaviour
{  
    public IEnumerator Start()
	{
		yield return new WaitForSeconds(2f);
		
		audio.Play();
		
		yield return new WaitForSeconds(4.5f);
		
		// After 4.5 more seconds, moves FimDaFase to 20 units right of CameraOrto's x, keeping its
		// own y and z.
		GameObject.Find("FimDaFase").transform.position = new Vector3
		(GameObject.Find("CameraOrto").transform.position.x+20,
		 GameObject.Find("FimDaFase").transform.position.y,
		 GameObject.Find("FimDaFase").transform.position.z);
	}
}
