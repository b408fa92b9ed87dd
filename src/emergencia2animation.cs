/*
 * Raises the fade sprite's alpha by 0.25 four times, every 0.2 seconds, and then loads
 * TorreCutscene. Four steps add 1.0 in all, so a sprite that starts transparent ends fully opaque.
 */
using UnityEngine;
using System.Collections;

public class emergencia2animation : MonoBehaviour
{
	public SpriteRenderer fadeOut;
	
	[HideInInspector]
	public int i;
	
	IEnumerator Start ()
	{
		for(i = 0; i < 4; i++)
		{
			yield return new WaitForSeconds(0.2f);
			Color cor = fadeOut.color;
			cor.a += 0.25f;
			fadeOut.color = cor;
		}
		
		Application.LoadLevel("TorreCutscene");
	}
}
