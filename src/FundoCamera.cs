/*
 * Counts destroyed cameras through the static counter: each instance with explosao adds one in
 * Start and disables itself. Other instances show the count out of totalCameras on their TextMesh.
 * After three seconds they judge the result: on success they play positivo, enable vertical
 * movement on CameraOrto and enable MoveUntil on EscadaSecreta; otherwise they play negativo.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class FundoCamera : MonoBehaviour {
	[NonSerialized]
	public static int camerasDestruidas = 0;
	
	public int totalCameras;
	
	public bool explosao;
	
	public AudioClip positivo;
	public AudioClip negativo;
	
	public IEnumerator Start() 
	{
		if(explosao)
		{
			camerasDestruidas += 1;
			enabled = false;
			yield break;
		}
		
		// Waiting lets explosao instances started in the same frame add their count before it is
		// shown.
		yield return new WaitForSeconds(0.1f);
		
		((TextMesh)GetComponent(typeof(TextMesh))).text = camerasDestruidas + "/" + totalCameras;
		
		yield return new WaitForSeconds(3);
		
		if(camerasDestruidas >= totalCameras)
		{
			((TextMesh)GetComponent(typeof(TextMesh))).text = "OOOOO";
			
			audio.PlayOneShot(positivo);
			
			((NewCameraMovement)GameObject.Find("CameraOrto").GetComponent(typeof(NewCameraMovement))).moveVertical = true;
			
			((MoveUntil)GameObject.Find("EscadaSecreta").GetComponent(typeof(MoveUntil))).enabled = true;
		}else{
			((TextMesh)GetComponent(typeof(TextMesh))).text = "XXXXX";
			
			audio.PlayOneShot(negativo);
		}
	}
}
