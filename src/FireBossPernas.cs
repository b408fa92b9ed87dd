/*
 * When enabled, stops the boss's movement and turns off this collider, waits 2 or 3 seconds, then
 * resumes movement. After another 2 or 3 seconds it turns the collider back on, so the collider
 * stays off for 4 to 6 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FireBossPernas : MonoBehaviour
{
	[HideInInspector]
	public float randomNum;

	public virtual IEnumerator Start()
	{
		((FireBoss)GetComponent(typeof(FireBoss))).moving = false;
		collider.enabled = false;
		randomNum = UnityEngine.Random.Range(0, 2);
		if (randomNum == 0f)
		{
			yield return new WaitForSeconds(2);
		}
		else
		{
			yield return new WaitForSeconds(3);
		}
		((FireBoss)GetComponent(typeof(FireBoss))).moving = true;
		randomNum = UnityEngine.Random.Range(0, 2);
		if (randomNum == 0f)
		{
			yield return new WaitForSeconds(2);
		}
		else
		{
			yield return new WaitForSeconds(3);
		}
		collider.enabled = true;
	}
}
