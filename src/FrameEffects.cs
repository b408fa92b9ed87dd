/*
 * Plays a sprite-sheet animation by sliding the texture offset. On each enable it optionally
 * detaches from its parent, hides for delay seconds, then advances offset.x by offsetX every
 * tempoEntreFrames. After frames steps it shows the last offset once more and hides the renderer.
 * Example: frames 4, offsetX 0.25 shows 0, 0.25, 0.5, 0.75, then 1.0.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class FrameEffects : MonoBehaviour {
	[HideInInspector]
	public int i;
	
	[HideInInspector]
	public Vector2 offset;
	
	public float delay;
	public float offsetX;
	public int frames;
	
	public float tempoEntreFrames;
	
	public bool loopInfinito;
	
	public bool parentNull;
	
	public void OnEnable() 
	{
		StartCoroutine(Frames());		
	}
	public IEnumerator Frames() 
	{
		if(parentNull)transform.parent = null;
		i = 0;
		// A reused effect starts again from its first frame, shown.
		offset.x = 0;
		renderer.enabled = true;
		if(delay != 0){renderer.enabled = false; yield return new WaitForSeconds(delay); renderer.enabled = true;}
		while (i < frames) 
		{
			renderer.material.SetTextureOffset("_MainTex", offset);
			
			yield return new WaitForSeconds(tempoEntreFrames);
			offset.x += offsetX;
			// With loopInfinito set, i never grows, so the loop only ends when the object stops
			// running coroutines.
			if(!loopInfinito)i++;
		}
		
		renderer.material.SetTextureOffset("_MainTex", offset);
		yield return new WaitForSeconds(tempoEntreFrames);
		renderer.enabled = false;
	}
}
