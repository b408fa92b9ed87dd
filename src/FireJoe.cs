/*
 * Drives a ground enemy that walks toward the player and fires bursts of shots. OnEnable snaps it
 * to the floor, or to the ceiling when gravity is inverted, and starts two coroutines. Checar
 * picks the walking direction every 0.25 seconds and stops the walk at walls and ledges, while
 * Fire repeatedly turns to the player, blinks and shoots. Update only applies velocidade, so the
 * coroutines steer by changing that field and the x scale.
 */
using System;
using System.Collections;
using UnityEngine;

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
		gravidade = -1f;
		if (gravidadeInvertida)
		{
			gravidade = -gravidade;
		}
		ray = new Ray(transform.position, new Vector2(0f, gravidade));
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity, (int)collisionMask))
		{
			Vector3 position = transform.position;
			// Places the enemy 1.25 units off the surface it faces: with normal gravity, a floor
			// hit at y 2 gives y 3.25.
			position.y = hit.point.y - gravidade * 1.25f;
			transform.position = position;
		}
		if (GameObject.FindWithTag("Player") != null)
		{
			velocidade = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - transform.position.x) * Mathf.Abs(velocidade);
		}
		Vector3 localScale = transform.localScale;
		// A negative x scale faces right; Fire uses this sign as the shot direction.
		localScale.x = -Mathf.Sign(velocidade);
		transform.localScale = localScale;
		StartCoroutine(Fire());
		StartCoroutine(Checar());
	}

	public virtual IEnumerator Checar()
	{
		while (base.enabled)
		{
			if (GameObject.FindWithTag("Player") != null)
			{
				// From here on the walking speed is always 2 units per second, whatever velocidade
				// was set to in the inspector.
				velocidade = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - transform.position.x) * Mathf.Abs(2f);
			}
			Vector3 localScale = transform.localScale;
			localScale.x = -Mathf.Sign(velocidade);
			transform.localScale = localScale;
			ray = new Ray(transform.position + (Vector3)new Vector2(Mathf.Sign(velocidade) * 1.5f, 0f), new Vector2(velocidade, 0f));
			// The probe reaches the distance walked until the next check (0.25 seconds, up to a frame
			// more), so a wall is found before the enemy walks into it.
			if (Physics.Raycast(ray, out hit, Mathf.Abs(velocidade) * (0.25f + Time.deltaTime), (int)collisionMask))
			{
				velocidade = 0f;
			}
			// Once velocidade is 0, Mathf.Sign returns 1, so this ground probe then looks 1.5
			// units to the right.
			ray = new Ray(transform.position + (Vector3)new Vector2(Mathf.Sign(velocidade) * 1.5f, 0f), new Vector2(0f, gravidade));
			// No surface within 1.75 units toward the floor at the front edge means a ledge, so
			// the enemy stops.
			if (!Physics.Raycast(ray, out hit, 1.75f, (int)collisionMask))
			{
				velocidade = 0f;
			}
			yield return new WaitForSeconds(0.25f);
		}
	}

	public virtual void Update()
	{
		Vector3 position = transform.position;
		position.x += velocidade * Time.deltaTime;
		transform.position = position;
	}

	public virtual IEnumerator Fire()
	{
		while (true)
		{
			LookPlayer();
			yield return new WaitForSeconds(0.5f);
			renderer.enabled = false;
			// Four blinks swap this renderer and the sprite's renderer every 0.15 seconds, giving
			// a 1.2-second warning before the shots.
			for (i = 0; i < 4; i++)
			{
				renderer.enabled = false;
				sprite.renderer.enabled = true;
				yield return new WaitForSeconds(0.15f);
				renderer.enabled = true;
				sprite.renderer.enabled = false;
				yield return new WaitForSeconds(0.15f);
			}
			for (i = 0; i < numeroDeTiros; i++)
			{
				fireAtual = (GameObject)Instantiate(fire, arma.transform.position, Quaternion.Euler(Vector3.zero));
				((Move)fireAtual.GetComponent(typeof(Move))).movement = new Vector3(Mathf.Sign(-transform.localScale.x) * (6f + 2f * UnityEngine.Random.value), -0.5f + 1f * UnityEngine.Random.value, 0f);
				Vector3 position = fireAtual.transform.position;
				position.z = -3f;
				fireAtual.transform.position = position;
				audio.Stop();
				audio.PlayOneShot(fireSound);
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public virtual void LookPlayer()
	{
		if (GameObject.FindWithTag("Player") != null)
		{
			Vector3 localScale = transform.localScale;
			localScale.x = Mathf.Abs(localScale.x);
			transform.localScale = localScale;
			if (!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
			{
				localScale = transform.localScale;
				localScale.x = -Mathf.Abs(localScale.x);
				transform.localScale = localScale;
			}
		}
	}
}
