/*
 * Refreshes the health and shield display every 0.35 seconds from the Player-tagged object's
 * killPlayer component. The height of this object is driven by the health missing from seven. The
 * parent sprite is switched between the player and robot bar art. Shield1 to Shield3 and DefesaBar
 * are looked up once in Start. The loop then looks the player up again each pass, so a respawned
 * player is picked up.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class HealthBar : MonoBehaviour
{
	[HideInInspector]
	public float preto;

	public Sprite playerBar;

	public Sprite robotBar;

	[HideInInspector]
	public SpriteRenderer shield1;

	[HideInInspector]
	public SpriteRenderer shield2;

	[HideInInspector]
	public SpriteRenderer shield3;

	public GameObject player;

	[HideInInspector]
	public float contador;

	[HideInInspector]
	public SpriteRenderer defesaBar;

	public IEnumerator Start()
	{
		// All three shield objects must exist in the scene when this starts, since their renderers
		// are used without a null check.
		shield1 = (SpriteRenderer)GameObject.Find("Shield1").GetComponent(typeof(SpriteRenderer));
		shield2 = (SpriteRenderer)GameObject.Find("Shield2").GetComponent(typeof(SpriteRenderer));
		shield3 = (SpriteRenderer)GameObject.Find("Shield3").GetComponent(typeof(SpriteRenderer));
		shield1.enabled = false;
		shield2.enabled = false;
		shield3.enabled = false;
		if (GameObject.Find("DefesaBar") != null)
		{
			defesaBar = (SpriteRenderer)GameObject.Find("DefesaBar").GetComponent(typeof(SpriteRenderer));
		}
		while (true)
		{
			if (GameObject.FindWithTag("Player") != null)
			{
				contador = ((killPlayer)GameObject.FindWithTag("Player").GetComponent(typeof(killPlayer))).health;
				shield1.enabled = false;
				shield2.enabled = false;
				shield3.enabled = false;
				player = GameObject.FindWithTag("Player");
				// The shield count picks the object by name. When no object has that name, all
				// shields stay hidden.
				if (GameObject.Find("Shield" + ((killPlayer)player.GetComponent(typeof(killPlayer))).shield) != null)
				{
					GameObject.Find("Shield" + ((killPlayer)player.GetComponent(typeof(killPlayer))).shield).renderer.enabled = true;
				}
				if (defesaBar != null)
				{
					Color color = defesaBar.color;
					color.a = 1f;
					defesaBar.color = color;
				}
				if (player.name == "RoboMontaria")
				{
					((SpriteRenderer)transform.parent.GetComponent(typeof(SpriteRenderer))).sprite = robotBar;
					if (defesaBar != null)
					{
						Color color = defesaBar.color;
						color.a = 0f;
						defesaBar.color = color;
					}
				}
				else
				{
					((SpriteRenderer)transform.parent.GetComponent(typeof(SpriteRenderer))).sprite = playerBar;
				}
				// Health is read as a value on a scale up to 7, so full health gives zero and
				// lower health gives a larger value.
				preto = 7f - contador;
			}
			else
			{
				preto = 7f;
			}
			Vector3 scale = transform.localScale;
			// Each missing point adds 8.28 units, rounded up. For example, health 5 gives 2 × 8.28
			// = 16.56, then 17.05. Health above 7 goes negative and is clamped to 0.
			scale.y = Mathf.Ceil(preto * 8.28f) + 0.05f;
			transform.localScale = scale;
			if (transform.localScale.y < 0f)
			{
				scale = transform.localScale;
				scale.y = 0f;
				transform.localScale = scale;
			}
			if (transform.localScale.y > 56f)
			{
				scale = transform.localScale;
				scale.y = 56f;
				transform.localScale = scale;
			}
			if (contador <= 0 || GameObject.FindWithTag("Player") == null)
			{
				scale = transform.localScale;
				// A dead or absent player overrides the 56 clamp with 58. For example, health 0
				// gives 58.05, which is clamped to 56 and then set to 58.
				scale.y = 58f;
				transform.localScale = scale;
			}
			yield return new WaitForSeconds(0.35f);
		}
	}
}
