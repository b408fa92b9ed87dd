/*
 * Turns this object each frame by vetor times velocidade, scaled by PlayerController.myDeltaTime
 * times 100, only while Time.timeScale is 1.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
	public virtual void Update()
	{
		if (Time.timeScale == 1f)
		{
			transform.eulerAngles = transform.eulerAngles + vetor * velocidade * PlayerController.myDeltaTime * 100f;
		}
	}

	public Vector3 vetor;

	public float velocidade;
}
