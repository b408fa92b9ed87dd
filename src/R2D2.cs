/*
 * Runs a walking robot that alternates between a walk phase and a fire phase; each coroutine
 * starts the next one when it finishes. Update moves the robot only while deltaX is nonzero and
 * reverses it at ledges and walls. gravidade is the negated y scale, so a robot flipped upside
 * down probes and fires along the opposite vertical direction. Texture offsets in steps of 0.25
 * along x select the sprite frame shown.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class R2D2 : MonoBehaviour
{
	public virtual void Start()
	{
		// With a y scale of 2, gravidade is -2, so the floor probes point down.
		gravidade = -transform.localScale.y;
	}

	public virtual void OnEnable()
	{
		StartCoroutine_Auto(Walk());
	}

	public virtual IEnumerator Walk()
	{
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.25f, 0));
		yield return new WaitForSeconds(0.3f);
		// Random.Range with int arguments excludes the upper bound, so numeroVoltas is 1 or 2 and
		// is used here as seconds of walking.
		numeroVoltas = UnityEngine.Random.Range(1, 3);
		LookPlayer();
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
		yield return new WaitForSeconds(numeroVoltas);
		deltaX = 0;
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.25f, 0));
		yield return new WaitForSeconds(0.3f);
		// About nine times in ten the robot goes on to fire; otherwise it starts another walk.
		if (!(UnityEngine.Random.value <= 0.1f))
		{
			StartCoroutine_Auto(Fire());
		}
		else
		{
			StartCoroutine_Auto(Walk());
		}
	}

	public virtual IEnumerator Fire()
	{
		numeroVoltas = UnityEngine.Random.Range(1, 3);
		i = 0;
		yield return new WaitForSeconds(0.15f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
		while (i < numeroVoltas)
		{
			yield return new WaitForSeconds(0.15f);
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0.75f, 0));
			yield return new WaitForSeconds(0.15f);
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
			yield return new WaitForSeconds(0.07f);
			// Each shot adjusts the spawned object's third child: with gravidade -3 it is raised
			// by 1 unit and given a vertical speed of 15.
			balaAtual = (GameObject)UnityEngine.Object.Instantiate(balaComum, transform.position, Quaternion.Euler(Vector3.zero));
			Transform child = balaAtual.transform.GetChild(2);
			Vector3 position = child.position;
			position.y = child.position.y + -gravidade / 3;
			child.position = position;
			((Move)child.GetComponent(typeof(Move))).movement.y = -5 * gravidade;
			yield return new WaitForSeconds(0.07f);
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0.75f, 0));
			yield return new WaitForSeconds(0.3f);
			i++;
		}
		yield return new WaitForSeconds(0.15f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
		yield return new WaitForSeconds(0.15f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.25f, 0));
		// Restarting Walk closes the loop, so only one of Walk and Fire advances at a time.
		StartCoroutine_Auto(Walk());
	}

	public virtual void Update()
	{
		if (deltaX != 0)
		{
			Vector3 position = transform.position;
			position.x = transform.position.x + deltaX * velocidade * Time.deltaTime;
			transform.position = position;
			// Edge probe one unit ahead along the floor direction: if there is no floor below, or it
			// lies farther than 2 units below, the robot turns back instead of walking off.
			ray = new Ray(transform.position + (Vector3)new Vector2(Mathf.Sign(deltaX), 0), new Vector2(0, gravidade));
			// Missing floor, or floor more than 2 units away, turns the robot, unless the hit
			// object is named MarsCar.
			if (!Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) || !(hit.distance <= 2) && hit.transform.gameObject.name != "MarsCar")
			{
				Vector3 scale = transform.localScale;
				scale.x = -transform.localScale.x;
				transform.localScale = scale;
				deltaX = -deltaX;
			}
			// Wall probe starts a third of the scale toward the floor side and casts along deltaX;
			// an obstacle closer than 1.4 units turns the robot back.
			ray = new Ray(transform.position + (Vector3)new Vector2(0, gravidade / 3), new Vector2(deltaX, 0));
			Debug.DrawRay(ray.origin, ray.direction);
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && !(hit.distance >= 1.4f) && hit.transform.gameObject.name != "MarsCar")
			{
				Vector3 scale = transform.localScale;
				scale.x = -transform.localScale.x;
				transform.localScale = scale;
				deltaX = -deltaX;
			}
		}
	}

	public virtual void LookPlayer()
	{
		if (GameObject.FindWithTag("Player") != null)
		{
			// Positive x scale means facing left here. If no player exists, deltaX keeps its
			// value, which is 0 after a previous walk, so the robot stands still.
			deltaX = -1;
			Vector3 scale = transform.localScale;
			scale.x = Mathf.Abs(transform.localScale.x);
			transform.localScale = scale;
			if (!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
			{
				deltaX = 1;
				scale = transform.localScale;
				scale.x = -Mathf.Abs(transform.localScale.x);
				transform.localScale = scale;
			}
		}
	}


	[HideInInspector]
	public GameObject balaAtual;

    public GameObject balaComum;

    [HideInInspector]
    public int numeroVoltas;

    [HideInInspector]
    public int i;

    [HideInInspector]
    public Ray ray;

    [HideInInspector]
    public RaycastHit hit;

    [HideInInspector]
    public float deltaX;

    public float velocidade;

    public LayerMask collisionMask;

    [HideInInspector]
    public float gravidade;
}
