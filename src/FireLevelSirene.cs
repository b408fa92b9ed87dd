using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FireLevelSirene : MonoBehaviour
{
	public float velocidade;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Spins the light at velocidade degrees per second, independent of frame rate.
		float num = transform.eulerAngles.z + velocidade * Time.deltaTime;
		Vector3 eulerAngles = transform.eulerAngles;
		float num2 = (eulerAngles.z = num);
		Vector3 vector2 = (transform.eulerAngles = eulerAngles);
	}

	public virtual void Main()
	{
	}
}
