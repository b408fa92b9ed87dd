/*
 * Keeps this object on a respawn spot. After 3 seconds it is dropped onto the ground under the
 * tagged Player, then CheckPos runs every 0.5 seconds while enabled. CheckPos tries the ground
 * under the player, then the ground under the marker itself, then the ground under the static
 * checkPoint. Each placement puts the marker half a unit off the surface and stores the struck
 * object in CharacterBegin.destinedObject.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerSpawn : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(3f);
		cameraTrans = GameObject.Find("CameraOrto").transform;
		if (GameObject.FindGameObjectWithTag("Player") != null)
		{
			player = GameObject.FindGameObjectWithTag("Player").transform;
		}
		// Mathf.Sign gives 1 or -1, with 1 for zero, so the rays point down the y axis for
		// positive gravity and up for negative.
		gravidade = Mathf.Sign(PlayerController.gravidade);
		// With no player yet, CheckPos below places the marker once one appears.
		if (player != null)
		{
			transform.position = player.transform.position;
			ray = new Ray(player.position, new Vector2(0f, -gravidade));
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && hit.transform.gameObject.tag != "LavaEspinhos" && hit.transform.gameObject.tag != "Hole" && hit.transform.gameObject.tag != "NaoRespawn" && hit.transform.gameObject.tag != "Moving")
			{
				// A hit at y 2 with gravidade 1 puts the marker at y 2.5, on the player's side of
				// the surface.
				transform.position = hit.point + (Vector3)new Vector2(0f, gravidade * 0.5f);
				CharacterBegin.destinedObject = hit.transform.gameObject;
			}
		}
		while (enabled)
		{
			CheckPos();
			yield return new WaitForSeconds(0.5f);
		}
	}

	public virtual void CheckPos()
	{
		gravidade = Mathf.Sign(PlayerController.gravidade);
		if (GameObject.FindGameObjectWithTag("Player") != null)
		{
			player = GameObject.FindGameObjectWithTag("Player").transform;
		}
		// Casts from 0.5 units on each side of the player. If the second hit's y differs from the
		// one stored by the first, the method returns and the marker stays put.
		for (i = 0; i < 2; i++)
		{
			if (!(player == null))
			{
				ray = new Ray(player.position + (Vector3)new Vector2(0.5f - i, 0f), new Vector2(0f, -gravidade));
				if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask))
				{
					if (i == 0)
					{
						posisaoAnterior = hit.point.y;
					}
					else if (posisaoAnterior != hit.point.y)
					{
						i++;
						return;
					}
				}
			}
		}
		if (player != null)
		{
			ray = new Ray(player.position, new Vector2(0f, -gravidade));
		}
		if (player != null)
		{
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask))
			{
				if (hit.transform.gameObject.tag != "LavaEspinhos" && hit.transform.gameObject.tag != "Hole" && hit.transform.gameObject.tag != "NaoRespawn" && hit.transform.gameObject.tag != "Moving")
				{
					// Surfaces 6 or more units above or below CameraOrto fall through to the next
					// choice.
					if (!(Mathf.Abs(hit.point.y - cameraTrans.position.y) >= 6f))
					{
						// A player on layer 0 leaves the marker where it is and skips every
						// fallback below.
						if (player.gameObject.layer == 0)
						{
							return;
						}
						transform.position = hit.point + (Vector3)new Vector2(0f, gravidade * 0.5f);
						CharacterBegin.destinedObject = hit.transform.gameObject;
						return;
					}
				}
			}
		}
		ray = new Ray(transform.position, new Vector2(0f, -gravidade));
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask))
		{
			if (hit.transform.gameObject.tag != "LavaEspinhos" && hit.transform.gameObject.tag != "Hole" && hit.transform.gameObject.tag != "NaoRespawn" && hit.transform.gameObject.tag != "Moving")
			{
				if (!(Mathf.Abs(hit.point.y - cameraTrans.position.y) >= 6f))
				{
					transform.position = hit.point + (Vector3)new Vector2(0f, gravidade * 0.5f);
					CharacterBegin.destinedObject = hit.transform.gameObject;
					return;
				}
			}
		}
		// The checkPoint fallback is static, so every instance shares it, and it applies no tag or
		// camera test.
		if (!(checkPoint != null))
		{
			return;
		}
		transform.position = checkPoint.transform.position;
		ray = new Ray(transform.position, new Vector2(0f, -gravidade));
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask))
		{
			// Here a layer 0 player blocks only the snap to the ground, so the marker is left at
			// the checkpoint position itself.
			if (player != null && player.gameObject.layer == 0)
			{
				return;
			}
			transform.position = hit.point + (Vector3)new Vector2(0f, gravidade * 0.5f);
			CharacterBegin.destinedObject = hit.transform.gameObject;
		}
	}

	public Transform player;

	public Ray ray;

	public RaycastHit hit;

	public LayerMask collisionMask;

	public LayerMask specialMask;

	public float gravidade;

	public Transform cameraTrans;

	public int i;

	public float posisaoAnterior;

	[NonSerialized]
	public static GameObject checkPoint;
}
