/*
 * Spawns a fireball 3.7 units above cabeca every tempo seconds for as long as the object lives,
 * skipping spawns while throwFire is false; FireBossCintura clears that flag to stop the shots.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FireBossGun : MonoBehaviour
{
	public float tempo;

	public GameObject fireballs;

	public GameObject cabeca;

	public bool throwFire;

	public virtual void Start()
	{
		StartCoroutine(LaunchBalls());
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator LaunchBalls()
	{
		while (true)
		{
			if (throwFire)
			{
				UnityEngine.Object.Instantiate(fireballs, cabeca.transform.position + (Vector3)new Vector2(0f, 3.7f), transform.rotation);
			}
			yield return new WaitForSeconds(tempo);
		}
	}
}
