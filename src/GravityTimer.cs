/*
 * Runs a repeating four-beat countdown that flips gravity on the last beat. Start waits one
 * second, then on each loop steps every child sprite of timers through timerSprites entries 0, 1
 * and 2 with a tick sound. On the fourth beat it shows entry 3 or 4, mirrors pads and calls Pull.
 * Pull inverts the static PlayerController.gravidade and mirrors the tagged player. One full cycle
 * lasts four times tempo, and timerSprites needs at least five entries.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GravityTimer : MonoBehaviour
{
	public AudioClip timerSound;

	public AudioClip gravitySound;

	[HideInInspector]
	public GameObject player;

	[HideInInspector]
	public PlayerController playercont;

	public GameObject pads;

	public GameObject timers;

	public float tempo;

	public Sprite[] timerSprites;

	[HideInInspector]
	public int i;

	public IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);
		while (true)
		{
			yield return new WaitForSeconds(tempo);
			i = 0;
			while (i < timers.transform.GetChildCount())
			{
				((SpriteRenderer)timers.transform.GetChild(i).GetComponent(typeof(SpriteRenderer))).sprite = timerSprites[0];
				i++;
			}
			audio.PlayOneShot(timerSound);
			yield return new WaitForSeconds(tempo);
			i = 0;
			while (i < timers.transform.GetChildCount())
			{
				((SpriteRenderer)timers.transform.GetChild(i).GetComponent(typeof(SpriteRenderer))).sprite = timerSprites[1];
				i++;
			}
			audio.PlayOneShot(timerSound);
			yield return new WaitForSeconds(tempo);
			i = 0;
			while (i < timers.transform.GetChildCount())
			{
				((SpriteRenderer)timers.transform.GetChild(i).GetComponent(typeof(SpriteRenderer))).sprite = timerSprites[2];
				i++;
			}
			audio.PlayOneShot(timerSound);
			yield return new WaitForSeconds(tempo);
			i = 0;
			while (i < timers.transform.GetChildCount())
			{
				// This reads gravity before Pull inverts it, so the sprite shows the state being
				// left. For example, gravidade 2 shows entry 4 and then becomes -2.
				if (PlayerController.gravidade > 0)
				{
					((SpriteRenderer)timers.transform.GetChild(i).GetComponent(typeof(SpriteRenderer))).sprite = timerSprites[4];
				}
				else
				{
					((SpriteRenderer)timers.transform.GetChild(i).GetComponent(typeof(SpriteRenderer))).sprite = timerSprites[3];
				}
				i++;
			}
			Vector3 scale = pads.transform.localScale;
			// The sign is negated because it is taken before Pull flips gravity, so pads end up
			// matching the new direction. Mathf.Sign returns 1 for zero, giving -1.
			scale.y = -Mathf.Sign(PlayerController.gravidade);
			pads.transform.localScale = scale;
			audio.PlayOneShot(gravitySound);
			Pull();
		}
	}

	public virtual void Pull()
	{
		if (GameObject.FindWithTag("Player") != null)
		{
			player = GameObject.FindWithTag("Player");
			// A player with that exact name is skipped entirely, so gravity is not flipped while
			// it is present.
			if (player.name != "CharacterBegin(Clone)")
			{
				if (player != null)
				{
					playercont = (PlayerController)player.GetComponent(typeof(PlayerController));
					if (playercont != null)
					{
						audio.Play();
						playercont.deltaY = 0;
						Transform parent = player.transform.parent;
						// This detaches the player's parent from whatever it was attached to,
						// freeing it from a moving platform before gravity inverts.
						parent.parent = null;
						PlayerController.gravidade = -PlayerController.gravidade;
						Vector3 scale = playercont.transform.localScale;
						// The y scale is negated rather than set, so repeated flips alternate
						// between upright and upside down.
						scale.y = -scale.y;
						playercont.transform.localScale = scale;
						PlayerController.inMovingPlatform = false;
					}
				}
				return;
			}
		}
		return;
	}
}
