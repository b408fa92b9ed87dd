using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FireJoe : MonoBehaviour
{
	public AudioClip fireSound;

	public GameObject fire;

	public GameObject arma;

	public GameObject sprite;

	[HideInInspector]
	public GameObject fireAtual;

	[HideInInspector]
	public int i;

	public float velocidade;

	[HideInInspector]
	public float gravidade;

	public bool gravidadeInvertida;

	[HideInInspector]
	public Ray ray;

	[HideInInspector]
	public RaycastHit hit;

	public LayerMask collisionMask;

	public int numeroDeTiros;

	public virtual void OnEnable()
	{
		// Gravity points down by default, and the flag flips it for an enemy walking on the
		// ceiling.
		gravidade = -1f;
		if (gravidadeInvertida)
		{
			gravidade = 0f - gravidade;
		}
		ray = new Ray(transform.position, new Vector2(0f, gravidade));
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity, (int)collisionMask))
		{
			// Places the enemy 1.25 units off the surface it hit, on the side away from gravity.
			float a = hit.point.y + (0f - gravidade) * 1.25f;
			Vector3 position = transform.position;
			float num = (position.y = a);
			Vector3 vector2 = (transform.position = position);
		}
		if (GameObject.FindWithTag("Player") != null)
		{
			// Keeps the inspector speed but points it toward the player.
			velocidade = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - transform.position.x) * Mathf.Abs(velocidade);
		}
		// Sprite art faces left, so a negative x scale makes it face the direction of travel.
		float num2 = (0f - Mathf.Sign(velocidade)) * 1f;
		Vector3 localScale = transform.localScale;
		float num3 = (localScale.x = num2);
		Vector3 vector4 = (transform.localScale = localScale);
		StartCoroutine(Fire());
		StartCoroutine(Checar());
	}

	/// <summary>
	/// Four times a second, turns toward the player at a fixed speed of 2, and stops when a wall is
	/// ahead or there is no floor 1.5 units in front.
	/// </summary>
	public virtual IEnumerator Checar()
	{
		while (base.enabled)
		{
			if (GameObject.FindWithTag("Player") != null)
			{
				velocidade = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - transform.position.x) * Mathf.Abs(2f);
			}
			Vector3 localScale = transform.localScale;
			localScale.x = (0f - Mathf.Sign(velocidade)) * 1f;
			transform.localScale = localScale;
			ray = new Ray(transform.position + (Vector3)new Vector2(Mathf.Sign(velocidade) * 1.5f, 0f), new Vector2(velocidade, 0f));
			// The probe reaches the distance walked until the next check (0.25 seconds, up to a frame
			// more), so a wall is found before the enemy walks into it.
			if (Physics.Raycast(ray, out hit, Mathf.Abs(velocidade) * (0.25f + Time.deltaTime), (int)collisionMask))
			{
				velocidade = 0f;
			}
			ray = new Ray(transform.position + (Vector3)new Vector2(Mathf.Sign(velocidade) * 1.5f, 0f), new Vector2(0f, gravidade));
			// The floor probe is 1.75 units long, slightly more than the 1.25 unit hover height,
			// so any gap in the floor stops the enemy.
			if (!Physics.Raycast(ray, out hit, 1.75f, (int)collisionMask))
			{
				velocidade = 0f;
			}
			yield return new WaitForSeconds(0.25f);
		}
	}

	public virtual void Update()
	{
		float num = transform.position.x + velocidade * Time.deltaTime;
		Vector3 position = transform.position;
		float num2 = (position.x = num);
		Vector3 vector2 = (transform.position = position);
	}

	public virtual IEnumerator Fire()
	{
		while (true)
		{
			LookPlayer();
			yield return new WaitForSeconds(0.5f);
			((Component)this).renderer.enabled = false;
			// Four blinks between the two renderers, 0.3 seconds each, warn the player before it
			// fires.
			for (i = 0; i < 4; i++)
			{
				((Component)this).renderer.enabled = false;
				sprite.renderer.enabled = true;
				yield return new WaitForSeconds(0.15f);
				((Component)this).renderer.enabled = true;
				sprite.renderer.enabled = false;
				yield return new WaitForSeconds(0.15f);
			}
			for (i = 0; i < numeroDeTiros; i++)
			{
				fireAtual = (GameObject)Instantiate(fire, arma.transform.position, Quaternion.Euler(Vector3.zero));
				((Move)fireAtual.GetComponent(typeof(Move))).movement = new Vector3(Mathf.Sign(0f - ((Component)this).transform.localScale.x) * (6f + 2f * UnityEngine.Random.value), -0.5f + 1f * UnityEngine.Random.value, 0f);
				Vector3 position = fireAtual.transform.position;
				// A z of -3 draws the shot in front of the level art.
				position.z = -3f;
				fireAtual.transform.position = position;
				((Component)this).audio.Stop();
				((Component)this).audio.PlayOneShot(fireSound);
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds((float)1);
		}
	}

	public virtual void LookPlayer()
	{
		if (GameObject.FindWithTag("Player") != null)
		{
			// Face left first, then flip only when the player is strictly to the right.
			float num = Mathf.Abs(((Component)this).transform.localScale.x) * 1f;
			Vector3 localScale = transform.localScale;
			float num2 = (localScale.x = num);
			Vector3 vector2 = (transform.localScale = localScale);
			if (!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
			{
				float num3 = (0f - Mathf.Abs(((Component)this).transform.localScale.x)) * 1f;
				Vector3 localScale2 = transform.localScale;
				float num4 = (localScale2.x = num3);
				Vector3 vector4 = (transform.localScale = localScale2);
			}
		}
	}

	public virtual void Main()
	{
	}
}
