/*
 * Checks every 3 seconds whether planador has been destroyed. Once it has, it waits 2 seconds,
 * enables this object's MoveUntil and stops.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DetectarPlanadorFaseMetalGear : MonoBehaviour {
	
	public GameObject planador;
	
	public IEnumerator Start () {
		while(true)
		{
			if(planador == null)
			{
				yield return new WaitForSeconds(2);
				
				(GetComponent("MoveUntil") as MoveUntil).enabled = true;
				
				break;
			}
			
			yield return new WaitForSeconds(3);
		}
	}
}
