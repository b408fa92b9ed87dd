/*
 * Spins the object around its z axis at velocidade degrees per second, independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class FireLevelSirene : MonoBehaviour
{
	public float velocidade;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.z += velocidade * Time.deltaTime;
		transform.eulerAngles = eulerAngles;
	}
}
