/*
 * Controls a ground enemy that runs horizontally under simple gravity, turns at walls, drops and
 * moving platforms, and periodically re-aims at the player. Cycle first faces the player, then
 * checks every 0.4 s whether the player is behind and turns only if that is still true 0.5 s
 * later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Raptor : MonoBehaviour
{
	public virtual void OnEnable()
	{
		StartCoroutine_Auto(Cycle());
	}

	public virtual IEnumerator Cycle()
	{
		// Defaults to moving left with x scale 3; flips to right and -3 only when the player is
		// strictly to the right.
		velocity = -Mathf.Abs(velocity);
		Vector3 scale = transform.localScale;
		scale.x = 3;
		transform.localScale = scale;
		if (GameObject.FindWithTag("Player") != null)
		{
			if (!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
			{
				velocity = Mathf.Abs(velocity);
				scale = transform.localScale;
				scale.x = -3;
				transform.localScale = scale;
			}
		}
		while (true)
		{
			yield return new WaitForSeconds(0.4f);
			if (!(GameObject.FindWithTag("Player") != null))
			{
				continue;
			}
			player = GameObject.FindWithTag("Player");
			// True when moving right with the player to the left, or moving left with the player
			// to the right; equal x never triggers a turn.
			if (!(velocity <= 0) && player.transform.position.x < transform.position.x || !(velocity >= 0) && !(player.transform.position.x <= transform.position.x))
			{
				yield return new WaitForSeconds(0.5f);
				if (!(velocity <= 0) && player.transform.position.x < transform.position.x || !(velocity >= 0) && !(player.transform.position.x <= transform.position.x))
				{
					velocity = -velocity;
					scale = transform.localScale;
					scale.x = -transform.localScale.x;
					transform.localScale = scale;
				}
			}
		}
	}

	public virtual void Update()
	{
		// Gravity of -15 units per second squared accumulates until ground is found within 1.5
		// units.
		deltaY += -15 * Time.deltaTime;
		ray = new Ray(transform.position, new Vector2(0, -1));
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && !(hit.distance >= 1.5f))
		{
			deltaY = 0;
			Vector3 groundPosition = transform.position;
			// Snapping to 1.4 above the hit keeps the next frame's ground ray under 1.5, so
			// contact holds.
			groundPosition.y = hit.point.y + 1.4f;
			transform.position = groundPosition;
		}
		ray = new Ray(transform.position + (Vector3)new Vector2(0, -1), new Vector2(velocity, 0));
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && !(hit.distance >= 1.5f))
		{
			Vector3 scale = transform.localScale;
			scale.x = -transform.localScale.x;
			transform.localScale = scale;
			velocity = -velocity;
		}
		// Because x scale is negative when moving right, -scale.x/2 always places this probe ahead
		// of the leading side, 1.5 units for scale 3.
		ray = new Ray(transform.position + (Vector3)new Vector2(-transform.localScale.x / 2, -1), new Vector2(0, -1));
		if ((Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && hit.distance > 5) || (hit.transform != null && hit.transform.gameObject.tag == "Moving"))
		{
			Debug.Log(hit.distance);
			Vector3 scale = transform.localScale;
			scale.x = -transform.localScale.x;
			transform.localScale = scale;
			velocity = -velocity;
		}
		Vector3 position = transform.position;
		// Horizontal and vertical motion are applied per second via Time.deltaTime.
		position.x = transform.position.x + velocity * Time.deltaTime;
		transform.position = position;
		position = transform.position;
		position.y = transform.position.y + deltaY * Time.deltaTime;
		transform.position = position;
	}


	public float velocity;

    public LayerMask collisionMask;

    [HideInInspector]
    public float deltaY;

    [HideInInspector]
    public Ray ray;

    [HideInInspector]
    public RaycastHit hit;

    [HideInInspector]
    public GameObject player;
}
