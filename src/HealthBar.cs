using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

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

	/// <summary>
	/// Polls every 0.35 s. Renders missing health as a bar whose y scale is derived from preto = 7
	/// − health, and lights only the shield sprite named after the player's shield value.
	/// </summary>
	public IEnumerator Start()
	{
		shield1 = (SpriteRenderer)(object)GameObject.Find("Shield1").GetComponent(typeof(SpriteRenderer));
		shield2 = (SpriteRenderer)(object)GameObject.Find("Shield2").GetComponent(typeof(SpriteRenderer));
		shield3 = (SpriteRenderer)(object)GameObject.Find("Shield3").GetComponent(typeof(SpriteRenderer));
		((Renderer)shield1).enabled = false;
		((Renderer)shield2).enabled = false;
		((Renderer)shield3).enabled = false;
		if ((Object)GameObject.Find("DefesaBar") != (Object)null)
		{
			defesaBar = (SpriteRenderer)(object)GameObject.Find("DefesaBar").GetComponent(typeof(SpriteRenderer));
		}
		while (true)
		{
			// The Player is looked up each pass because a respawned or ridden character replaces
			// the tagged object.
			if ((Object)GameObject.FindWithTag("Player") != (Object)null)
			{
				contador = ((killPlayer)(object)GameObject.FindWithTag("Player").GetComponent(typeof(killPlayer))).health;
				((Renderer)shield1).enabled = false;
				((Renderer)shield2).enabled = false;
				((Renderer)shield3).enabled = false;
				player = GameObject.FindWithTag("Player");
				// Builds the name from "Shield" and the shield value, e.g. shield 2 enables
				// "Shield2"; a value with no matching object leaves all three hidden.
				if ((Object)GameObject.Find(RuntimeServices.op_Addition("Shield", (object)((killPlayer)(object)player.GetComponent(typeof(killPlayer))).shield)) != (Object)null)
				{
					GameObject.Find(RuntimeServices.op_Addition("Shield", (object)((killPlayer)(object)player.GetComponent(typeof(killPlayer))).shield)).renderer.enabled = true;
				}
				// The defence bar is made visible each pass; the robot branch below hides it
				// again.
				if ((Object)defesaBar != (Object)null)
				{
					object obj = defesaBar.color;
					Color color = (Color)((obj is Color) ? obj : null);
					float z = color.a = 1f;
					Color color2 = defesaBar.color = color;
				}
				// Only the object named "RoboMontaria" gets the robot frame and a fully
				// transparent defence bar.
				if (((Object)player).name == "RoboMontaria")
				{
					((SpriteRenderer)(object)((Component)((Component)this).transform.parent).GetComponent(typeof(SpriteRenderer))).sprite = robotBar;
					if ((Object)defesaBar != (Object)null)
					{
						object obj2 = defesaBar.color;
						Color self = (Color)((obj2 is Color) ? obj2 : null);
						float z2 = self.a = 0f;
						Color color3 = defesaBar.color = self;
					}
				}
				else
				{
					((SpriteRenderer)(object)((Component)((Component)this).transform.parent).GetComponent(typeof(SpriteRenderer))).sprite = playerBar;
				}
				preto = 7f - contador;
			}
			else
			{
				preto = 7f;
			}
			// Example: health 5 gives preto 2, Ceil(16.56) + 0.05 = 17.05. Health 7 gives 0.05, a
			// nearly empty bar.
			float num = Mathf.Ceil(preto * 8.28f) + 0.05f;
			Vector3 localScale = ((Component)this).transform.localScale;
			float z3 = localScale.y = num;
			Vector3 vector = ((Component)this).transform.localScale = localScale;
			// Clamped to 0–56, so health above 7 cannot make the scale negative.
			if (((Component)this).transform.localScale.y < 0f)
			{
				float num2 = 0f;
				Vector3 localScale2 = ((Component)this).transform.localScale;
				float z4 = localScale2.y = num2;
				Vector3 vector2 = ((Component)this).transform.localScale = localScale2;
			}
			if (((Component)this).transform.localScale.y > 56f)
			{
				float num3 = 56f;
				Vector3 localScale3 = ((Component)this).transform.localScale;
				float z5 = localScale3.y = num3;
				Vector3 vector3 = ((Component)this).transform.localScale = localScale3;
			}
			// A value of 58, one step beyond the clamp, is forced when health is at or below 0 or
			// no player exists.
			if (contador <= 0 || (Object)GameObject.FindWithTag("Player") == (Object)null)
			{
				float num4 = 58f;
				Vector3 localScale4 = ((Component)this).transform.localScale;
				float z6 = localScale4.y = num4;
				Vector3 vector4 = ((Component)this).transform.localScale = localScale4;
			}
			yield return (object)new WaitForSeconds(0.35f);
		}
	}
}
