/*
 * Bends the first child's vertical movement into an arc, then after three seconds takes a life and
 * reloads the current scene through the LoadNextLevel scene, unless dontLoadLevel is set.
 */
using UnityEngine;
using System.Collections;

public class motoDead : MonoBehaviour
{
	public bool dontLoadLevel;
	
	IEnumerator Start ()
	{
		yield return new WaitForSeconds(0.3f);
		
		((Move)transform.GetChild(0).GetComponent(typeof(Move))).movement.y /= 2;
		
		yield return new WaitForSeconds(0.125f);
		
		((Move)transform.GetChild(0).GetComponent(typeof(Move))).movement.y = -((Move)transform.GetChild(0).GetComponent(typeof(Move))).movement.y;
		
		yield return new WaitForSeconds(0.125f);
		
		((Move)transform.GetChild(0).GetComponent(typeof(Move))).movement.y *= 2;
		
		yield return new WaitForSeconds(3);
		
		if(!dontLoadLevel)
		{
			CharacterStats.lifes -=1;
			
			LoadNextLevel.nextLevel = Application.loadedLevelName;
			Application.LoadLevel("LoadNextLevel");
		}
	}
}
