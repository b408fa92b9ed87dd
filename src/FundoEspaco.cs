/*
 * Scrolls the texture sideways at speedSmoothX offset units per second; offsetX keeps growing
 * without wrapping.
 */
using UnityEngine;
using System;

[Serializable]
public class FundoEspaco : MonoBehaviour {
	public float speedSmoothX;
	
	[HideInInspector]
	public float offsetX;
	
  	public void Start() 
	{

	}
  	public void Update() 
	{
		offsetX += speedSmoothX * Time.deltaTime;
		
		renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetX, 0));
	}
}
