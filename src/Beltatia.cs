/*
 * A boss enemy run as a chain of coroutines. Each attack (SamuraiStrike, Jump, Combo, Thunder)
 * ends by calling NextAttack, which picks the next attack or starts Out once the static attack
 * counter runs out. Update moves the boss by deltaX and deltaY at a fixed step and raycasts
 * against collisionMask to land and stop at walls. A landing while jumping calls NextAttack, so
 * Jump's chain continues from physics rather than from its coroutine. numeroDeAtaques and
 * ataqueDuplo are static, so every instance shares them; in double mode the boss only throws
 * Thunder.
 */
using UnityEngine;
[System.Serializable]
public class Beltatia : MonoBehaviour
{
	/// <summary>
	/// Exit: jumps with deltaY 40 and polls until gravity brings deltaY to zero. At gravidade -60,
	/// deltaY loses 1 per Update, so the peak comes after about 40 frames; the boss is deactivated
	/// there.
	/// </summary>
	public virtual System.Collections.IEnumerator Out()
	{
		spriteCom.sprite = mySprites[0];
		deltaX = 0;
		yield return new WaitForSeconds(0.5f);
		audio.PlayOneShot(jumpSound);
		deltaY = 40;
		spriteCom.sprite = mySprites[4];
		while (deltaY > 0)
		{
			yield return new WaitForSeconds(0.1f);
		}
		gameObject.SetActive(false);
		yield break;
	}

	public virtual void NextAttack()
	{
		samuraiStriking = false;
		comboing = false;
		jumping = false;
		// Unity's overloaded equality also treats a destroyed partner as null.
		if (ataqueDuplo && null == outroVilao)
		{
			StartCoroutine_Auto(Out());
		}
		else
		{
			// The counter is static, so each instance decrements the same value.
			numeroDeAtaques--;
			if (numeroDeAtaques <= 0)
			{
				StartCoroutine_Auto(Out());
			}
			else if (ataqueDuplo)
			{
				StartCoroutine_Auto(Thunder());
				// Resets the shared counter from EvnoNo after each thunder, so during a double
				// fight the exit depends on that value.
				numeroDeAtaques = EvnoNo.numeroDeAtaques;
			}
			else
			{
				// A combo (2) is always followed by thunder (3). Random.Range with ints excludes
				// the maximum, giving 0 to 3.
				if (previousRandom == 2)
				{
					randomNum = 3;
				}
				else
				{
					randomNum = Random.Range(0, 4);
				}
				previousRandom = randomNum;
				// Exactly one of these branches matches, since randomNum is always 0 to 3.
				if (randomNum == 0)
				{
					StartCoroutine_Auto(SamuraiStrike());
				}
				if (randomNum == 1)
				{
					StartCoroutine_Auto(Jump());
				}
				if (randomNum == 2)
				{
					StartCoroutine_Auto(Combo());
				}
				if (randomNum == 3)
				{
					StartCoroutine_Auto(Thunder());
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator SamuraiStrike()
	{
		// Faces the player and winds up for 0.9 s. It then dashes at speed 8 until Update's wall
		// raycast sets deltaX to 0, which ends the loop.
		deltaX = 0;
		CheckPlayer();
		spriteCom.sprite = mySprites[0];
		yield return new WaitForSeconds(0.3f);
		spriteCom.sprite = mySprites[1];
		yield return new WaitForSeconds(0.6f);
		deltaX = 8;
		CheckPlayer();
		// The flag is re-set on each cycle so that Update bounces the boss 20 upward on each
		// landing mid-dash.
		for (samuraiStriking = true; 0 != deltaX; samuraiStriking = true)
		{
			spriteCom.sprite = mySprites[1];
			yield return new WaitForSeconds(0.15f);
			spriteCom.sprite = mySprites[2];
			yield return new WaitForSeconds(0.15f);
			spriteCom.sprite = mySprites[6];
			yield return new WaitForSeconds(0.15f);
		}
		samuraiStriking = false;
		yield return new WaitForSeconds(0.4f);
		// Inside a combo, Combo owns the follow-up; calling NextAttack here too would start two
		// attacks.
		if (!comboing)
		{
			deltaX = 0;
			NextAttack();
		}
		yield break;
	}

	public virtual System.Collections.IEnumerator Combo()
	{
		// Set before the strike starts, so the strike skips its own NextAttack.
		comboing = true;
		StartCoroutine_Auto(SamuraiStrike());
		yield return new WaitForSeconds(1.7f);
		// Waits until the dash and any landing bounces have fully stopped.
		while (0 != deltaX || 0 != deltaY)
		{
			yield return new WaitForSeconds(0.1f);
		}
		// Turns to face opposite the dash direction.
		Vector3 flippedScale = transform.localScale;
		flippedScale.x *= -1;
		transform.localScale = flippedScale;
		audio.PlayOneShot(chargeSound);
		// Six flash cycles of 0.1 s each, 0.6 s in total.
		for (i = 0; i < 6; i++)
		{
			spriteCom.sprite = mySprites[1];
			spriteCom.material = flashMaterial;
			yield return new WaitForSeconds(0.05f);
			spriteCom.sprite = mySprites[1];
			spriteCom.material = spriteMaterial;
			yield return new WaitForSeconds(0.05f);
		}
		// Zero gravity and forceY hand vertical motion to MoveTowards in Update.
		forceY = true;
		deltaY = 0;
		gravidade = 0;
		for (i = 0; i < 5; i++)
		{
			// Even passes target -0.5 and odd passes target 1, so the five volleys alternate
			// between low and high.
			if (i % 2 == 0)
			{
				destinoY = -0.5f;
			}
			if (i % 2 == 1)
			{
				destinoY = 1;
			}
			spriteCom.sprite = mySprites[0];
			yield return new WaitForSeconds(0.1f);
			spriteCom.sprite = mySprites[5];
			yield return new WaitForSeconds(0.1f);
			spriteCom.sprite = mySprites[1];
			yield return new WaitForSeconds(0.1f);
			spriteCom.sprite = mySprites[2];
			yield return new WaitForSeconds(0.1f);
			// Not awaited, so the three shots spread across the 0.4 s pose.
			StartCoroutine_Auto(Fire());
			spriteCom.sprite = mySprites[6];
			yield return new WaitForSeconds(0.4f);
		}
		comboing = false;
		// Snaps back to ground height and restores gravity before chaining.
		Vector3 groundPosition = myTransform.localPosition;
		groundPosition.y = -0.5f;
		myTransform.localPosition = groundPosition;
		gravidade = -60;
		forceY = false;
		NextAttack();
		yield break;
	}

	public virtual System.Collections.IEnumerator Fire()
	{
		// Uses i2 rather than i, so Fire running inside Combo doesn't disturb Combo's loop
		// counter. With scale x at ±1, each shot spawns one unit ahead and moves at 20 in the
		// facing direction.
		for (i2 = 0; i2 < 3; i2++)
		{
			thunderBallAtual = (GameObject)Object.Instantiate(thunderBall, transform.position + (Vector3)new Vector2(transform.localScale.x, 0), Quaternion.Euler(Vector3.zero));
			((Move)thunderBallAtual.GetComponent(typeof(Move))).movement.x = transform.localScale.x * 20;
			yield return new WaitForSeconds(0.15f);
		}
		yield break;
	}

	public virtual System.Collections.IEnumerator Thunder()
	{
		// The player is looked up by tag each time; if none is found, no bolt spawns but the chain
		// still continues.
		if (null != GameObject.FindWithTag("Player"))
		{
			Vector3 facingScale = transform.localScale;
			facingScale.x = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - myTransform.position.x);
			transform.localScale = facingScale;
		}
		deltaX = 0;
		spriteCom.sprite = mySprites[3];
		yield return new WaitForSeconds(0.5f);
		audio.PlayOneShot(thunderSound);
		spriteCom.sprite = mySprites[7];
		yield return new WaitForSeconds(0.15f);
		if (null != GameObject.FindWithTag("Player"))
		{
			if (!ataqueDuplo)
			{
				// The bolt appears at the player's x, 12 units above the boss.
				Object.Instantiate(thunderBallCima, new Vector3(GameObject.FindWithTag("Player").transform.position.x, transform.position.y + 12, 0), Quaternion.Euler(Vector3.zero));
			}
			else
			{
				Object.Instantiate(thunderBallCimaSimples, new Vector3(GameObject.FindWithTag("Player").transform.position.x, transform.position.y + 12, 0), Quaternion.Euler(Vector3.zero));
			}
		}
		spriteCom.sprite = mySprites[8];
		yield return new WaitForSeconds(0.15f);
		spriteCom.sprite = mySprites[7];
		yield return new WaitForSeconds(0.15f);
		spriteCom.sprite = mySprites[3];
		yield return new WaitForSeconds(0.4f);
		NextAttack();
		yield break;
	}

	/// <summary>
	/// Doesn't chain itself; Update calls NextAttack on landing because jumping is true.
	/// </summary>
	public virtual System.Collections.IEnumerator Jump()
	{
		deltaX = 0;
		spriteCom.sprite = mySprites[0];
		yield return new WaitForSeconds(0.3f);
		jumping = true;
		audio.PlayOneShot(jumpSound);
		deltaY = 30;
		spriteCom.sprite = mySprites[4];
		if (null != GameObject.FindWithTag("Player"))
		{
			// Example: a player 5 units away gives deltaX 6. At gravity -60 a 30 jump lasts about
			// one second, so that covers roughly 6 units.
			CheckDeltaX(Mathf.Abs(GameObject.FindWithTag("Player").transform.position.x - myTransform.position.x));
		}
		yield break;
	}

	public virtual void CheckDeltaX(float distancia)
	{
		// Sets only the magnitude; CheckPlayer sets the sign.
		deltaX = distancia * 1.2f;
		CheckPlayer();
	}

	public virtual void CheckPlayer()
	{
		// Defaults to moving left; deltaX is made positive only when the player is strictly to the
		// right.
		deltaX = -Mathf.Abs(deltaX);
		Vector3 directionScale = transform.localScale;
		directionScale.x = Mathf.Sign(deltaX);
		transform.localScale = directionScale;
		if (null != GameObject.FindWithTag("Player"))
		{
			if (!(GameObject.FindWithTag("Player").transform.position.x <= myTransform.position.x))
			{
				deltaX = Mathf.Abs(deltaX);
			}
			Vector3 facingScale = transform.localScale;
			facingScale.x = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - myTransform.position.x);
			transform.localScale = facingScale;
		}
	}

	public Beltatia()
	{
		// Fixed 1/60 s step, so movement assumes 60 frames per second whatever the real frame
		// time.
		myDeltaTime = 0.01666666f;
	}

	public virtual void OnEnable()
	{
		gravidade = -20;
		myTransform = transform;
		spriteCom = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		spriteCom.sprite = mySprites[0];
		// Yields 6 to 9. Since the counter is static, the instance enabled last sets it.
		numeroDeAtaques = Random.Range(6, 10);
		Vector3 startLocalPosition = transform.localPosition;
		startLocalPosition.y = 12;
		transform.localPosition = startLocalPosition;
		deltaY = 0;
		// Drops from height 12 above the player with jumping set, so the first landing starts the
		// attack loop.
		jumping = true;
		if (null != GameObject.FindWithTag("Player"))
		{
			Vector3 startPosition = transform.position;
			startPosition.x = GameObject.FindWithTag("Player").transform.position.x;
			transform.position = startPosition;
		}
		if (null != GameObject.FindWithTag("Player"))
		{
			Vector3 facingScale = transform.localScale;
			facingScale.x = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - myTransform.position.x);
			transform.localScale = facingScale;
		}
		// outroVilao must be assigned here. Both are placed on the right (6.5 and 5), or with even
		// odds on the left (-7.5 and -6).
		if (ataqueDuplo)
		{
			Vector3 ownPosition = transform.localPosition;
			ownPosition.x = 6.5f;
			transform.localPosition = ownPosition;
			Vector3 otherPosition = outroVilao.transform.localPosition;
			otherPosition.x = 5;
			outroVilao.transform.localPosition = otherPosition;
			if (Random.Range(0, 2) == 0)
			{
				Vector3 swappedOwnPosition = transform.localPosition;
				swappedOwnPosition.x = -7.5f;
				transform.localPosition = swappedOwnPosition;
				Vector3 swappedOtherPosition = outroVilao.transform.localPosition;
				swappedOtherPosition.x = -6;
				outroVilao.transform.localPosition = swappedOtherPosition;
			}
		}
	}

	public virtual void Update()
	{
		// Any time scale other than 1, including pause or slow motion, freezes the boss.
		if (Time.timeScale != 1)
		{
			return;
		}
		deltaY += gravidade * myDeltaTime;
		ray = new Ray(transform.position, new Vector2(0, deltaY));
		// The ray length is 1 plus this frame's travel; the 1 matches the snap to hit.y + 1.
		if (deltaY != 0 && Physics.Raycast(ray, out hit, 1 + Mathf.Abs(deltaY) * myDeltaTime, collisionMask))
		{
			Vector3 landedPosition = myTransform.position;
			landedPosition.y = hit.point.y + 1;
			myTransform.position = landedPosition;
			deltaY = 0;
			if (samuraiStriking)
			{
				deltaY += 20;
				audio.PlayOneShot(jumpSound);
			}
			if (jumping)
			{
				// NextAttack clears jumping, so this runs once per jump.
				gravidade = -60;
				spriteCom.sprite = mySprites[0];
				if (!ataqueDuplo)
				{
					Object.Instantiate(explosaoLados, transform.position, Quaternion.Euler(Vector3.zero));
				}
				NewCameraMovement.shake = true;
				NextAttack();
			}
		}
		ray = new Ray(transform.position, new Vector2(deltaX, 0));
		// Stopping here zeroes deltaX, which ends SamuraiStrike's dash loop.
		if (deltaX != 0 && Physics.Raycast(ray, out hit, 1 + Mathf.Abs(deltaX) * myDeltaTime, collisionMask))
		{
			Vector3 wallPosition = myTransform.position;
			wallPosition.x = hit.point.x + Mathf.Sign(deltaX) * -1;
			myTransform.position = wallPosition;
			deltaX = 0;
		}
		finalMovement.y = deltaY * myDeltaTime;
		finalMovement.x = deltaX * myDeltaTime;
		myTransform.position = myTransform.position + finalMovement;
		if (forceY)
		{
			Vector3 targetPosition = myTransform.localPosition;
			// At 12 units per second, going from -0.5 to 1 takes 0.125 s.
			targetPosition.y = Mathf.MoveTowards(myTransform.localPosition.y, destinoY, 12 * myDeltaTime);
			myTransform.localPosition = targetPosition;
		}
	}

	[HideInInspector]
	public Transform myTransform;

	/// <summary>
	/// Attacks left before Out, shared by all instances.
	/// </summary>
	[System.NonSerialized]
	public static int numeroDeAtaques;

	/// <summary>
	/// Loop counter for Combo only.
	/// </summary>
	[HideInInspector]
	public int i;

	[HideInInspector]
	public int i2;

	[HideInInspector]
	public float myDeltaTime;

	[HideInInspector]
	public float deltaX;

	[HideInInspector]
	public float deltaY;

	[HideInInspector]
	public Vector3 finalMovement;

	[HideInInspector]
	public Ray ray;

	[HideInInspector]
	public RaycastHit hit;

	[HideInInspector]
	public float gravidade;

	[HideInInspector]
	public int randomNum;

	/// <summary>
	/// Remembers the last pick so a combo is never repeated right away.
	/// </summary>
	[HideInInspector]
	public int previousRandom;

	[HideInInspector]
	public float destinoY;

	[HideInInspector]
	public bool forceY;

	/// <summary>
	/// While set, a landing ends the current attack.
	/// </summary>
	public bool jumping;

	public bool samuraiStriking;

	public bool comboing;

	public LayerMask collisionMask;

	[HideInInspector]
	public SpriteRenderer spriteCom;

	/// <summary>
	/// Double mode: shared by all instances, limits attacks to Thunder and swaps the bolt prefab.
	/// </summary>
	[System.NonSerialized]
	public static bool ataqueDuplo;

	public Material flashMaterial;

	public Material spriteMaterial;

	/// <summary>
	/// Indices 0 to 8 are used.
	/// </summary>
	public Sprite[] mySprites;

	public AudioClip jumpSound;

	public AudioClip attackSound;

	public AudioClip thunderSound;

	public AudioClip chargeSound;

	public GameObject outroVilao;

	public GameObject explosaoLados;

	public GameObject thunderBall;

	[HideInInspector]
	public GameObject thunderBallAtual;

	public GameObject thunderBallCima;

	public GameObject thunderBallCimaSimples;
}
