/*
 * Orbits the object around center on axis at rotationSpeed degrees per second. Each frame, its
 * distance eases back toward radius at radiusSpeed units per second.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateAround : MonoBehaviour
{
	public Transform center;
	public Vector3 axis;
	public float radius;
	public float radiusSpeed;
	public float rotationSpeed;
	
	public RotateAround()
	{
		this.axis = Vector3.up;
		this.radius = 2;
		this.radiusSpeed = 0.5f;
		this.rotationSpeed = 80;
	}
	
	public virtual void Start()
	{
		// The object starts on the orbit circle, along its current direction from the centre.
		transform.position = (transform.position - center.position).normalized * radius + center.position;
	}
	
	public virtual void Update()
	{
		transform.RotateAround (center.position, axis, rotationSpeed * Time.deltaTime);
		var desiredPosition = (transform.position - center.position).normalized * radius + center.position;
		transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
		// RotateAround also turns the object, so its rotation is reset to keep it upright.
		transform.rotation = Quaternion.Euler(Vector3.zero);
	}
	
}
