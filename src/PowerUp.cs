/*
 * Applies a collectible's effect when the tagged Player touches it, choosing the effect by the
 * object's name. Coins and diamonds add valor to CharacterStats.dinheiro. SmallLife and BigLife
 * start FillLife with 4 or 8 steps. MRGUpBox brings back the first dead character or adds a life.
 * FillLife nearly freezes time while it raises health, or the shield when health is full. An item
 * whose deltaY is nonzero at Start falls and bounces in Update, and Disapear blinks it out and
 * destroys it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PowerUp : MonoBehaviour
{
	public virtual void Start()
	{
		// The item accelerates opposite to the sign of PlayerController.gravidade at 20 units per
		// second squared, so a positive value gives -20.
		gravidade = -Mathf.Sign(PlayerController.gravidade) * 20f;
		myTransform = transform;
		audioObj = GameObject.Find("Audio1");
		drop = true;
		// A zero deltaY at Start marks a placed item that neither falls nor expires.
		if (deltaY == 0f)
		{
			drop = false;
		}
		if (drop)
		{
			StartCoroutine(Disapear());
		}
	}

	public virtual IEnumerator Disapear()
	{
		yield return new WaitForSeconds(7f);
		renderer.enabled = false;
		yield return new WaitForSeconds(0.15f);
		// Fourteen 0.2 second blinks follow, so the item is gone about 9.95 seconds after the
		// coroutine starts. The renderer only comes back while the collider is on, so a collected
		// item stays hidden.
		for (i = 0; i < 14; i++)
		{
			if (collider.enabled)
			{
				renderer.enabled = true;
			}
			yield return new WaitForSeconds(0.1f);
			renderer.enabled = false;
			yield return new WaitForSeconds(0.1f);
		}
		Destroy(gameObject);
	}

	public virtual IEnumerator FillLife()
	{
		// Health below 7 is topped up; at 7 or more the shield is filled instead.
		if (!(((killPlayer)player.GetComponent(typeof(killPlayer))).health >= 7f))
		{
			if (player.GetComponent(typeof(ChangeCharacter)) != null && player.name != "RoboMontaria")
			{
				((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).enabled = false;
				((AimControl)player.GetComponent(typeof(AimControl))).enabled = false;
			}
			startLife = true;
			// WaitForSeconds counts scaled time, so each 0.00095 second wait below lasts about
			// 0.095 real seconds at this scale.
			Time.timeScale = 0.01f;
			// Each step adds 0.25 health, so 4 steps give at most 1 and 8 steps give at most 2.
			// Steps after health reaches 7 add nothing and do not wait.
			for (i = 0; i < lifeNum; i++)
			{
				if (!(((killPlayer)player.GetComponent(typeof(killPlayer))).health >= 7f))
				{
					audioObj.audio.PlayOneShot(audio.clip);
					yield return new WaitForSeconds(0.00095f);
					((killPlayer)player.GetComponent(typeof(killPlayer))).health = ((killPlayer)player.GetComponent(typeof(killPlayer))).health + 0.25f;
					// The field health here holds the missing amount, which drives the bar. For
					// health 5.5 the missing amount is 1.5, Ceil(12.42) is 13 and the scale is
					// 12.95. At full health, Ceil(0) minus 0.05 is negative and is clamped to 0
					// below.
					health = 7f - ((killPlayer)player.GetComponent(typeof(killPlayer))).health;
					Vector3 scale = healthBar.transform.localScale;
					scale.y = Mathf.Ceil(health * 8.28f) - 0.05f;
					healthBar.transform.localScale = scale;
					if (!(healthBar.transform.localScale.y >= 0f))
					{
						Vector3 clampedScale = healthBar.transform.localScale;
						clampedScale.y = 0;
						healthBar.transform.localScale = clampedScale;
					}
				}
			}
			audioObj.audio.PlayOneShot(audio.clip);
			yield return new WaitForSeconds(0.00095f);
			if (player.name == "RoboMontaria")
			{
				((RoboMontariaKill)player.GetComponent(typeof(RoboMontariaKill))).health = ((killPlayer)player.GetComponent(typeof(killPlayer))).health;
			}
			if (player.GetComponent(typeof(ChangeCharacter)) != null && player.name != "RoboMontaria")
			{
				((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).enabled = true;
				((AimControl)player.GetComponent(typeof(AimControl))).enabled = true;
			}
			Time.timeScale = 1f;
		}
		else
		{
			// With full health and a full shield the item gives nothing, and time is never slowed.
			if (!(((killPlayer)player.GetComponent(typeof(killPlayer))).shield < ((killPlayer)player.GetComponent(typeof(killPlayer))).shieldTotal))
			{
				yield break;
			}
			// Integer division turns 4 steps into 1 shield point and 8 steps into 2.
			lifeNum /= 4;
			if (player.GetComponent(typeof(ChangeCharacter)) != null && player.name != "RoboMontaria")
			{
				((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).enabled = false;
				((AimControl)player.GetComponent(typeof(AimControl))).enabled = false;
			}
			startLife = true;
			Time.timeScale = 0.01f;
			for (i = 0; i < lifeNum; i++)
			{
				if (!(((killPlayer)player.GetComponent(typeof(killPlayer))).shield < ((killPlayer)player.GetComponent(typeof(killPlayer))).shieldTotal))
				{
					continue;
				}
				audioObj.audio.PlayOneShot(audio.clip);
				yield return new WaitForSeconds(0.00095f);
				((killPlayer)player.GetComponent(typeof(killPlayer))).shield = ((killPlayer)player.GetComponent(typeof(killPlayer))).shield + 1;
				// Shows the object named after the new count; for example, shield 3 shows Shield3.
				GameObject.Find("Shield" + ((killPlayer)player.GetComponent(typeof(killPlayer))).shield).renderer.enabled = true;
			}
			audioObj.audio.PlayOneShot(audio.clip);
			yield return new WaitForSeconds(0.00095f);
			if (player.GetComponent(typeof(ChangeCharacter)) != null && player.name != "RoboMontaria")
			{
				((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).enabled = true;
				((AimControl)player.GetComponent(typeof(AimControl))).enabled = true;
			}
			Time.timeScale = 1f;
		}
	}

	public virtual IEnumerator OnCollisionEnter(Collision hit)
	{
		if (hit.gameObject.tag == "Player")
		{
			if (gameObject.name == "MoedaCenario" || gameObject.name == "Moeda(Clone)" || gameObject.name == "Diamante" || gameObject.name == "Diamante(Clone)")
			{
				CharacterStats.dinheiro += valor;
				Instantiate(numeroDinheiro, transform.position, Quaternion.Euler(Vector3.zero));
				// A normal sound plays through Audio1 after its current sound is stopped. An
				// important sound plays on this object, so the object is hidden and kept for 0.5
				// seconds first.
				if (!somImportante)
				{
					audioObj.audio.Stop();
					audioObj.audio.PlayOneShot(audio.clip);
				}
				else
				{
					audio.Play();
					renderer.enabled = false;
					collider.enabled = false;
					yield return new WaitForSeconds(0.5f);
				}
				Destroy(gameObject);
			}
			if (gameObject.name == "SmallLife" || gameObject.name == "SmallLife(Clone)")
			{
				healthBar = GameObject.Find("HealthPreto");
				lifeNum = 4;
				player = hit.gameObject;
				StartCoroutine(FillLife());
			}
			if (gameObject.name == "BigLife" || gameObject.name == "BigLife(Clone)")
			{
				healthBar = GameObject.Find("HealthPreto");
				lifeNum = 8;
				player = hit.gameObject;
				StartCoroutine(FillLife());
			}
			if (gameObject.name == "MRGUpBox" || gameObject.name == "MRGUpBox(Clone)")
			{
				// A dead character is returned only while fewer than startingCharNumber are
				// active; otherwise a life is added, capped at 9.
				if (ChangeCharacter.characterArray.Count < ChangeCharacter.startingCharNumber)
				{
					ChangeCharacter.characterArray.Add(ChangeCharacter.deadCharacterArray[0]);
					ChangeCharacter.deadCharacterArray.RemoveAt(0);
					audio.Play();
					renderer.enabled = false;
					collider.enabled = false;
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					if (CharacterStats.lifes < 9)
					{
						CharacterStats.lifes++;
					}
					audio.Play();
					renderer.enabled = false;
					collider.enabled = false;
					yield return new WaitForSeconds(0.5f);
				}
			}
			// Every Player touch ends here: the item is hidden and its collider turned off, and it
			// is destroyed after 0.5 seconds.
			renderer.enabled = false;
			collider.enabled = false;
			Destroy(gameObject, 0.5f);
		}
	}

	public virtual void Update()
	{
		if (drop)
		{
			deltaY += gravidade * Time.deltaTime;
			ray = new Ray(transform.position, new Vector2(0f, deltaY));
			// A surface closer than 0.5 units snaps the item's centre to 0.5 units short of it.
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && !(hit.distance >= 0.5f))
			{
				Vector3 position = transform.position;
				position.y = hit.point.y - Mathf.Sign(deltaY) * 0.5f;
				transform.position = position;
				if (!(deltaY * gravidade < 0f))
				{
					deltaY = 0f;
					if (bounce != 0f)
					{
						// Each landing rebounds at 4 plus bounce and lowers bounce by 1 on
						// non-Moving ground. With bounce 2 the rebounds are 6 then 5, and the
						// third landing settles the item.
						deltaY -= Mathf.Sign(gravidade) * (4f + bounce);
						if (hit.transform.gameObject.tag != "Moving")
						{
							bounce -= 1f;
						}
					}
					else if (hit.transform.gameObject.tag == "Moving")
					{
						// A Moving surface keeps bouncing the item at 5 instead of letting it
						// settle.
						deltaY -= Mathf.Sign(gravidade) * 5f;
					}
					else
					{
						drop = false;
						Vector3 velocity = rigidbody.velocity;
						velocity.x = 0;
						rigidbody.velocity = velocity;
					}
				}
			}
			Vector3 newPosition = transform.position;
			newPosition.y += deltaY * Time.deltaTime;
			transform.position = newPosition;
		}
	}

	[HideInInspector]
	public GameObject healthBar;

	[HideInInspector]
	public float health;

	public GameObject player;

	public int lifeNum;

	public bool startLife;

	public bool somImportante;

	[HideInInspector]
	public int i;

	[HideInInspector]
	public Ray ray;

	[HideInInspector]
	public RaycastHit hit;

	public GameObject numeroDinheiro;

	public LayerMask collisionMask;

	[HideInInspector]
	public bool drop;

	[HideInInspector]
	public float gravidade;

	[HideInInspector]
	public GameObject audioObj;

	public int valor;

	[HideInInspector]
	public float bounce;

	[HideInInspector]
	public float deltaY;

	public Transform myTransform;
}
