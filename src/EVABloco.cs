/*
 * Enables the sound effect only within 8 horizontal units of the camera; otherwise destroys
 * itself.
 */
using UnityEngine;

public class EVABloco : MonoBehaviour {
    void Start () 
    {
		if(Mathf.Abs(gameObject.transform.position.x-GameObject.Find("CameraOrto").transform.position.x)<=8)
		GetComponent<EfeitoSonoro>().enabled = true;
		else
		Destroy(gameObject);

    }

}
