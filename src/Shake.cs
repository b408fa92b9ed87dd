/*
 * Moves the local position at the constant velocity movement and flips its sign every tempo
 * seconds. OnEnable restores the stored starting vector and launches ShakeFunction. ShakeFunction
 * records the rest position and, after each even flip, can snap all axes or just x or y back to
 * it. Update moves the object only once go is set. OnDisable stops the loop, zeroes movement and
 * restores the position.
 */
using UnityEngine;
using System.Collections; 

[System.Serializable]
public class Shake : MonoBehaviour {
	
	public bool returnToOriginal;
	public bool returnToOriginalX;
	public bool returnToOriginalY;
	public Vector3 movement;
	public float tempo;
	
	[HideInInspector]
	public Vector3 originalMovement;
	
	[HideInInspector]
	public Vector3 originalPos;
	
	[HideInInspector]
	public int numero;
	
	[HideInInspector]
	public float enableNum;
	
	[HideInInspector]
	public bool go;


	public bool roboGigante;
	
	[HideInInspector]
	public float atualNum;
	
	public void  OnDisable (){
		
		StopAllCoroutines();
		movement = Vector3.zero;
		
		if(returnToOriginal)
		transform.localPosition = originalPos;
		
		if(returnToOriginalX)
		{
			Vector3 localPosition = transform.localPosition;
			localPosition.x = originalPos.x;
			transform.localPosition = localPosition;
		}
		
		if(returnToOriginalY)
		{
			Vector3 localPosition = transform.localPosition;
			localPosition.y = originalPos.y;
			transform.localPosition = localPosition;
		}
		
	}
	
	public void  Start (){
		
		if (returnToOriginalY)
		originalPos.y = transform.localPosition.y;
	}
	
	public void  OnEnable (){
		
		numero = 0;
		
		// Captured only while originalMovement is still zero; because OnDisable zeroes movement, a
		// later enable restores from this copy.
		if (originalMovement == Vector3.zero)
		originalMovement = movement;
		
		movement = originalMovement;
		
		// A zero originalPos counts as unset, so an object resting at the origin is not restored
		// here.
		if (returnToOriginal && originalPos != Vector3.zero && name != "CameraOrto")
		transform.localPosition = originalPos;
		
		if (returnToOriginalX && originalPos != Vector3.zero && name != "CameraOrto")
		{
			Vector3 localPosition = transform.localPosition;
			localPosition.x = originalPos.x;
			transform.localPosition = localPosition;
		}
		
		StartCoroutine_Auto(ShakeFunction());
	}
	
	public System.Collections.IEnumerator  ShakeFunction (){
		
		if(!roboGigante)
		yield return new WaitForSeconds (0.01f);
		
		go = true;
		originalPos = transform.localPosition;
		
		while (enabled)
		{	
			
			
			yield return new WaitForSeconds (tempo);
			
			movement = -movement;
		
			numero++;
		
			if (returnToOriginal)
			if (numero % 2 == 0)
			transform.localPosition = originalPos;
		
			if (returnToOriginalX)
			if (numero % 2 == 0)
			{
				Vector3 localPosition = transform.localPosition;
				localPosition.x = originalPos.x;
				transform.localPosition = localPosition;
			}
		
			if (returnToOriginalY)
			if (numero % 2 == 0)
			{
				Vector3 localPosition = transform.localPosition;
				localPosition.y = originalPos.y;
				transform.localPosition = localPosition;
			}
			
		}
	}
	
	public void  Update (){
		
		if (go)
		transform.localPosition = transform.localPosition + movement * Time.deltaTime;
		
	}
}
