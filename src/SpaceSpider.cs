/*
 * Runs a boss that stands on one of two opposite surfaces and moves through attacks chosen at
 * random. Start opens the eye and calls NextAttack, which either sets a movement flag or starts an
 * attack coroutine. While littleJump, jumping, sideWalk, fall or fallDestroy is set, Update moves
 * the body each frame and raycasts against collisionMask to find walls and landings. Each landing
 * or finished sequence clears its flag and starts the next coroutine, and every chain ends by
 * calling NextAttack again. The sign of deltaY points away from the current surface: poses, shots
 * and shelter frames are mirrored by it, and falls invert it.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public class SpaceSpider : MonoBehaviour
{
	/// <summary>
	/// ray and hit are scratch values that each raycast in Update overwrites; only the result of
	/// the check just made is read.
	/// </summary>
	[HideInInspector]
	public Ray ray;

	[HideInInspector]
	public RaycastHit hit;

	/// <summary>
	/// Roll from NextAttack, 0 to 20, that picks the attack branch.
	/// </summary>
	[HideInInspector]
	public int i;

	/// <summary>
	/// Step counter shared by OpenShelter, CloseShelter, CannonOut and CannonIn, so only one of
	/// these head sequences can step at a time without disturbing the others' counts.
	/// </summary>
	[HideInInspector]
	public int frames;

	/// <summary>
	/// Head texture offset. OpenShelter and CloseShelter move x between 0 and 0.5, and CannonOut
	/// and CannonIn move it between 0.5 and 0.875, in steps of 0.125.
	/// </summary>
	[HideInInspector]
	public Vector2 offset;

	public GameObject thunderBall;

	/// <summary>
	/// Holds only the most recently spawned ball, long enough to set that ball's deltaY.
	/// </summary>
	[HideInInspector]
	public GameObject thunderBallAtual;

	public GameObject bossBar;

	public GameObject canon;

	public GameObject head;

	public GameObject body;

	public GameObject eye;

	public SpaceSpiderEye eyeAnim;

	public GameObject leftl;

	public GameObject rightl;

	public LayerMask collisionMask;

	public LayerMask playerMask;

	/// <summary>
	/// Vertical speed during hops, copied from deltaY by StartJump and Fire and then changed over
	/// time to shape the arc.
	/// </summary>
	public float jumpDeltaY;

	/// <summary>
	/// Horizontal speed, ±7 from FindPlayer and halved by the cannon attack. Because it is static,
	/// every SpaceSpider instance shares this one value.
	/// </summary>
	[System.NonSerialized]
	public static float deltaX;

	/// <summary>
	/// Its sign points away from the surface the boss stands on. Falls move at twice this speed and
	/// invert it on landing.
	/// </summary>
	public float deltaY;

	/// <summary>
	/// Stays false for the first 0.8 s of a walk (see NextAttack), so the drop check in Update
	/// cannot trigger at the start of a walk.
	/// </summary>
	[HideInInspector]
	public bool checkForPlayer;

	/// <summary>
	/// Horizontal speed saved before a fall sets deltaX to 0, and put back on landing.
	/// </summary>
	[HideInInspector]
	public float deltaXBeforeJump;

	/// <summary>
	/// Steps done in the current attack: wall bounces while walking, StartJump calls, shots in
	/// Fire, or balls in Destroy. NextAttack resets it to 0.
	/// </summary>
	public float voltas;

	/// <summary>
	/// Step target, 2 to 4 from NextAttack, plus one in the cannon attack.
	/// </summary>
	public float numeroDeVoltas;

	[HideInInspector]
	public bool sideWalk;

	[HideInInspector]
	public bool fall;

	public bool jumping;

	public bool littleJump;

	public bool fallDestroy;

	/// <summary>
	/// Start may return IEnumerator in Unity. Its two waits put the first attack 2.4 s after the
	/// boss starts.
	/// </summary>
	public virtual IEnumerator Start()
	{
		eyeAnim = (SpaceSpiderEye)eye.GetComponent(typeof(SpaceSpiderEye));
		yield return new WaitForSeconds(1);
		bossBar.SetActive(true);
		eyeAnim.open = true;
		yield return new WaitForSeconds(1.4f);
		StartCoroutine_Auto(NextAttack());
	}

	public new virtual void Update()
	{
		// Hop between cannon shots. A wall closer than 5 units reverses the direction instead of
		// stopping it, and each landing starts Fire again, so Fire and this block alternate until
		// Fire reaches its step target.
		if (littleJump)
		{
			Vector3 position = transform.position;
			position.x += deltaX * Time.deltaTime;
			transform.position = position;
			// The Vector2 direction converts to a Vector3 with z 0, so the ray stays in the x/y
			// plane.
			ray = new Ray(transform.position, new Vector2(deltaX, 0f));
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && hit.distance < 5f)
			{
				deltaX = -deltaX;
				eyeAnim.look = true;
			}
			position = transform.position;
			position.y += jumpDeltaY * Time.deltaTime;
			transform.position = position;
			// Casting along jumpDeltaY, which changes sign mid-arc, checks the side the body is
			// moving toward at that moment.
			ray = new Ray(transform.position, new Vector2(0f, jumpDeltaY));
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && hit.distance < 1.23f)
			{
				littleJump = false;
				StartCoroutine_Auto(Fire());
			}
		}
		// Hop in the jump attack. A wall within 2 units sets deltaX to 0, so the hop finishes
		// straight. Landing calls StartJump, which counts the hop and either jumps again or ends
		// the attack.
		if (jumping)
		{
			Vector3 position = transform.position;
			position.x += deltaX * Time.deltaTime;
			transform.position = position;
			ray = new Ray(transform.position, new Vector2(deltaX, 0f));
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && hit.distance < 2f)
			{
				deltaX = 0f;
			}
			position = transform.position;
			position.y += jumpDeltaY * Time.deltaTime;
			transform.position = position;
			ray = new Ray(transform.position, new Vector2(0f, jumpDeltaY));
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && hit.distance < 1.23f)
			{
				jumping = false;
				StartCoroutine_Auto(StartJump());
			}
		}
		// Walk back and forth. Each reversal at a wall within 2.5 units counts one step; for
		// example, with numeroDeVoltas 3 the third bounce stops the legs and starts the next
		// attack.
		if (sideWalk)
		{
			Vector3 position = transform.position;
			position.x += deltaX * Time.deltaTime;
			transform.position = position;
			ray = new Ray(transform.position, new Vector2(deltaX, 0f));
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && hit.distance < 2.5f)
			{
				deltaX = -deltaX;
				eyeAnim.look = true;
				voltas += 1f;
				deltaXBeforeJump = deltaX;
				if (voltas == numeroDeVoltas)
				{
					LegStop();
					sideWalk = false;
					StartCoroutine_Auto(NextAttack());
				}
			}
			// This ray starts 2.5 units ahead on the walking side and points along deltaY toward
			// the opposite surface, testing only playerMask. A player hit more than 3 units away
			// stops the walk, saves deltaX and starts Fall.
			if (checkForPlayer)
			{
				ray = new Ray(transform.position + (Vector3)new Vector2(Mathf.Sign(deltaX) * 2.5f, 0f), new Vector2(0f, deltaY));
				Debug.DrawRay(ray.origin, ray.direction);
				if (Physics.Raycast(ray, out hit, float.PositiveInfinity, playerMask) && hit.distance > 3f)
				{
					LegStop();
					sideWalk = false;
					deltaXBeforeJump = deltaX;
					deltaX = 0f;
					StartCoroutine_Auto(Fall());
				}
			}
		}
		// Descent at twice deltaY. Landing within 1.23 units restores deltaX and inverts deltaY so
		// it points away from the new surface.
		if (fall)
		{
			Vector3 position = transform.position;
			position.y += deltaY * 2f * Time.deltaTime;
			transform.position = position;
			ray = new Ray(transform.position, new Vector2(0f, deltaY));
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && hit.distance < 1.23f)
			{
				deltaX = deltaXBeforeJump;
				// Fall opens the shelter only when deltaY is positive, and this closes it only
				// when deltaY is negative. As a result, the shelter stays open while the boss
				// rests with deltaY negative, which matches NextAttack and Fire, since they open
				// and close it only when deltaY is positive.
				if (Mathf.Sign(deltaY) == -1f)
				{
					StartCoroutine_Auto(CloseShelter());
				}
				deltaY = -deltaY;
				fall = false;
				StartCoroutine_Auto(NextAttack());
			}
		}
		// Same descent as fall, but landing hands control to Destroy, which handles the shelter
		// itself.
		if (!fallDestroy)
		{
			return;
		}
		Vector3 dropPosition = transform.position;
		dropPosition.y += deltaY * 2f * Time.deltaTime;
		transform.position = dropPosition;
		ray = new Ray(transform.position, new Vector2(0f, deltaY));
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && hit.distance < 1.23f)
		{
			deltaX = deltaXBeforeJump;
			deltaY = -deltaY;
			fallDestroy = false;
			StartCoroutine_Auto(Destroy());
		}
	}

	/// <summary>
	/// Crouches, rises, mirrors eye and legs, then sets fall for Update. In the crouch, the body
	/// moves 0.15 toward its current surface and both legs move 0.15 the other way in local space;
	/// Fire, StartJump, FallD and Destroy repeat this pattern.
	/// </summary>
	public virtual IEnumerator Fall()
	{
		if (Mathf.Sign(deltaY) == 1f)
		{
			StartCoroutine_Auto(OpenShelter());
		}
		Vector3 position = transform.position;
		position.y += Mathf.Sign(-deltaY) * 0.15f;
		transform.position = position;
		Vector3 rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y += Mathf.Sign(deltaY) * 0.15f;
		rightl.transform.localPosition = rightLegPosition;
		Vector3 leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y += Mathf.Sign(deltaY) * 0.15f;
		leftl.transform.localPosition = leftLegPosition;
		yield return new WaitForSeconds(0.4f);
		position = transform.position;
		position.y += Mathf.Sign(deltaY) * 0.15f;
		transform.position = position;
		rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y += Mathf.Sign(-deltaY) * 0.15f;
		rightl.transform.localPosition = rightLegPosition;
		leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y += Mathf.Sign(-deltaY) * 0.15f;
		leftl.transform.localPosition = leftLegPosition;
		// Negating y in scale and local position mirrors the eye and legs across the local x axis,
		// matching the inversion of deltaY on landing.
		Vector3 eyeScale = eye.transform.localScale;
		eyeScale.y = -eyeScale.y;
		eye.transform.localScale = eyeScale;
		rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y = -rightLegPosition.y;
		rightl.transform.localPosition = rightLegPosition;
		Vector3 rightLegScale = rightl.transform.localScale;
		rightLegScale.y = -rightLegScale.y;
		rightl.transform.localScale = rightLegScale;
		leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y = -leftLegPosition.y;
		leftl.transform.localPosition = leftLegPosition;
		Vector3 leftLegScale = leftl.transform.localScale;
		leftLegScale.y = -leftLegScale.y;
		leftl.transform.localScale = leftLegScale;
		fall = true;
	}

	/// <summary>
	/// Same steps as Fall with two extra 0.2 s pauses, but sets fallDestroy so the landing leads to
	/// Destroy instead of NextAttack.
	/// </summary>
	public virtual IEnumerator FallD()
	{
		yield return new WaitForSeconds(0.2f);
		if (Mathf.Sign(deltaY) == 1f)
		{
			StartCoroutine_Auto(OpenShelter());
		}
		Vector3 position = transform.position;
		position.y += Mathf.Sign(-deltaY) * 0.15f;
		transform.position = position;
		Vector3 rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y += Mathf.Sign(deltaY) * 0.15f;
		rightl.transform.localPosition = rightLegPosition;
		Vector3 leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y += Mathf.Sign(deltaY) * 0.15f;
		leftl.transform.localPosition = leftLegPosition;
		yield return new WaitForSeconds(0.4f);
		position = transform.position;
		position.y += Mathf.Sign(deltaY) * 0.15f;
		transform.position = position;
		rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y += Mathf.Sign(-deltaY) * 0.15f;
		rightl.transform.localPosition = rightLegPosition;
		leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y += Mathf.Sign(-deltaY) * 0.15f;
		leftl.transform.localPosition = leftLegPosition;
		yield return new WaitForSeconds(0.2f);
		Vector3 eyeScale = eye.transform.localScale;
		eyeScale.y = -eyeScale.y;
		eye.transform.localScale = eyeScale;
		rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y = -rightLegPosition.y;
		rightl.transform.localPosition = rightLegPosition;
		Vector3 rightLegScale = rightl.transform.localScale;
		rightLegScale.y = -rightLegScale.y;
		rightl.transform.localScale = rightLegScale;
		leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y = -leftLegPosition.y;
		leftl.transform.localPosition = leftLegPosition;
		Vector3 leftLegScale = leftl.transform.localScale;
		leftLegScale.y = -leftLegScale.y;
		leftl.transform.localScale = leftLegScale;
		fallDestroy = true;
	}

	/// <summary>
	/// Runs after the landing has already inverted deltaY. If the signs of
	/// PlayerController.gravidade and deltaY match, the boss waits and starts the next attack 2 s
	/// later, or 2.5 s later when it closes the shelter. Otherwise it stands, extends the cannon
	/// and fires a barrage.
	/// </summary>
	public virtual IEnumerator Destroy()
	{
		if (Mathf.Sign(PlayerController.gravidade) == Mathf.Sign(deltaY))
		{
			yield return new WaitForSeconds(0.5f);
			if (Mathf.Sign(deltaY) == 1f)
			{
				yield return new WaitForSeconds(0.5f);
				StartCoroutine_Auto(CloseShelter());
			}
			yield return new WaitForSeconds(1.5f);
			StartCoroutine_Auto(NextAttack());
			yield break;
		}
		yield return new WaitForSeconds(0.3f);
		StartCoroutine_Auto(StandUp());
		yield return new WaitForSeconds(0.6f);
		StartCoroutine_Auto(CannonOut());
		yield return new WaitForSeconds(0.8f);
		Vector3 position = transform.position;
		position.y += Mathf.Sign(-deltaY) * 0.15f;
		transform.position = position;
		Vector3 rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y += Mathf.Sign(deltaY) * 0.15f;
		rightl.transform.localPosition = rightLegPosition;
		Vector3 leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y += Mathf.Sign(deltaY) * 0.15f;
		leftl.transform.localPosition = leftLegPosition;
		yield return new WaitForSeconds(0.4f);
		// voltas is still 0 from NextAttack, so this spawns numeroDeVoltas × 2 balls; for example,
		// 3 gives 6 balls, 0.2 s apart. Each ball appears 4 units along the sign of deltaY and is
		// sent that way at speed 10.
		while (voltas < numeroDeVoltas * 2f)
		{
			thunderBallAtual = (GameObject)Instantiate(thunderBall, transform.position + new Vector3(0f, Mathf.Sign(deltaY) * 4f), transform.rotation);
			((ThunderBall)thunderBallAtual.GetComponent(typeof(ThunderBall))).deltaY = Mathf.Sign(deltaY) * 10f;
			voltas += 1f;
			yield return new WaitForSeconds(0.2f);
		}
		position = transform.position;
		position.y += Mathf.Sign(deltaY) * 0.15f;
		transform.position = position;
		rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y += Mathf.Sign(-deltaY) * 0.15f;
		rightl.transform.localPosition = rightLegPosition;
		leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y += Mathf.Sign(-deltaY) * 0.15f;
		leftl.transform.localPosition = leftLegPosition;
		yield return new WaitForSeconds(0.2f);
		// Undoes the barrage pose. The shelter is closed only when deltaY is positive, keeping the
		// shelter rule noted in Update.
		eyeAnim.open = true;
		StartCoroutine_Auto(CannonIn());
		yield return new WaitForSeconds(1.35f);
		if (Mathf.Sign(deltaY) == 1f)
		{
			StartCoroutine_Auto(CloseShelter());
			yield return new WaitForSeconds(0.8f);
		}
		StartCoroutine_Auto(StandDown());
		yield return new WaitForSeconds(0.4f);
		StartCoroutine_Auto(NextAttack());
	}

	/// <summary>
	/// Aims at the player, resets the step count and rolls both random values; the int Random.Range
	/// excludes its maximum. i selects walk for 0–5 (6 of 21 outcomes), jump for 6–10, cannon for
	/// 11–15 and drop for 16–20.
	/// </summary>
	public virtual IEnumerator NextAttack()
	{
		FindPlayer();
		voltas = 0f;
		numeroDeVoltas = UnityEngine.Random.Range(2, 5);
		i = UnityEngine.Random.Range(0, 21);
		if (i <= 5)
		{
			// The leg animations start 0.35 s apart. sideWalk starts 1.05 s after this, and
			// checkForPlayer 0.8 s after that.
			checkForPlayer = false;
			((AnimatedTiles)leftl.GetComponent(typeof(AnimatedTiles))).enabled = true;
			yield return new WaitForSeconds(0.35f);
			((AnimatedTiles)rightl.GetComponent(typeof(AnimatedTiles))).enabled = true;
			yield return new WaitForSeconds(0.4f);
			eyeAnim.look = true;
			yield return new WaitForSeconds(0.3f);
			sideWalk = true;
			yield return new WaitForSeconds(0.8f);
			checkForPlayer = true;
		}
		if (i > 5 && i <= 10)
		{
			// StartJump counts its first call, so the boss makes numeroDeVoltas − 1 hops; for
			// example, 4 gives 3 hops.
			StartCoroutine_Auto(StartJump());
		}
		if (i > 10 && i <= 15)
		{
			// Adds one more shot and halves deltaX to ±3.5 for the hops between shots. The shelter
			// opens only when deltaY is positive, because otherwise it is already open.
			yield return new WaitForSeconds(0.3f);
			eyeAnim.blink = true;
			yield return new WaitForSeconds(0.3f);
			numeroDeVoltas += 1f;
			FindPlayer();
			deltaX /= 2f;
			StartCoroutine_Auto(StandUp());
			yield return new WaitForSeconds(0.6f);
			if (Mathf.Sign(deltaY) == 1f)
			{
				StartCoroutine_Auto(OpenShelter());
				yield return new WaitForSeconds(0.65f);
			}
			StartCoroutine_Auto(CannonOut());
			yield return new WaitForSeconds(1.1f);
			eyeAnim.look = true;
			StartCoroutine_Auto(Fire());
		}
		if (i > 15)
		{
			StartCoroutine_Auto(FallD());
			eyeAnim.close = true;
		}
	}

	/// <summary>
	/// Defaults to −7 and switches to 7 only when an object tagged Player exists strictly to the
	/// right; with no player or an equal x, the boss moves left.
	/// </summary>
	public virtual void FindPlayer()
	{
		deltaX = -7f;
		if (GameObject.FindWithTag("Player") != null && !(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
		{
			deltaX = 7f;
		}
	}

	/// <summary>
	/// Spawns two balls at speed 10: one at the body, sent toward the current surface, and one 4
	/// units out, sent away from it. It then crouches, rises and counts the shot.
	/// </summary>
	public virtual IEnumerator Fire()
	{
		thunderBallAtual = (GameObject)Instantiate(thunderBall, transform.position, transform.rotation);
		((ThunderBall)thunderBallAtual.GetComponent(typeof(ThunderBall))).deltaY = -Mathf.Sign(deltaY) * 10f;
		thunderBallAtual = (GameObject)Instantiate(thunderBall, transform.position + new Vector3(0f, Mathf.Sign(deltaY) * 4f), transform.rotation);
		((ThunderBall)thunderBallAtual.GetComponent(typeof(ThunderBall))).deltaY = Mathf.Sign(deltaY) * 10f;
		Vector3 position = transform.position;
		position.y += Mathf.Sign(-deltaY) * 0.15f;
		transform.position = position;
		Vector3 rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y += Mathf.Sign(deltaY) * 0.15f;
		rightl.transform.localPosition = rightLegPosition;
		Vector3 leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y += Mathf.Sign(deltaY) * 0.15f;
		leftl.transform.localPosition = leftLegPosition;
		yield return new WaitForSeconds(0.4f);
		position = transform.position;
		position.y += Mathf.Sign(deltaY) * 0.15f;
		transform.position = position;
		rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y += Mathf.Sign(-deltaY) * 0.15f;
		rightl.transform.localPosition = rightLegPosition;
		leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y += Mathf.Sign(-deltaY) * 0.15f;
		leftl.transform.localPosition = leftLegPosition;
		yield return new WaitForSeconds(0.3f);
		voltas += 1f;
		// Hop arc: jumpDeltaY is deltaY for 0.2 s, half that for 0.15 s, minus a quarter for 0.2
		// s, then −deltaY until landing. For example, deltaY 10 gives 10, 5, −2.5, −10.
		if (voltas < numeroDeVoltas)
		{
			littleJump = true;
			jumpDeltaY = deltaY;
			yield return new WaitForSeconds(0.2f);
			jumpDeltaY /= 2f;
			yield return new WaitForSeconds(0.15f);
			jumpDeltaY = -jumpDeltaY / 2f;
			yield return new WaitForSeconds(0.2f);
			jumpDeltaY = -deltaY;
		}
		// After the last shot, the next attack starts 1.75 s later, or 2.6 s later when deltaY is
		// positive and the shelter is closed.
		if (!(voltas < numeroDeVoltas))
		{
			yield return new WaitForSeconds(0.4f);
			StartCoroutine_Auto(CannonIn());
			if (Mathf.Sign(deltaY) == 1f)
			{
				yield return new WaitForSeconds(0.85f);
				StartCoroutine_Auto(CloseShelter());
			}
			StartCoroutine_Auto(StandDown());
			yield return new WaitForSeconds(0.5f);
			yield return new WaitForSeconds(0.85f);
			StartCoroutine_Auto(NextAttack());
		}
	}

	/// <summary>
	/// Counts the hop about to start, and ends the attack without jumping once the count reaches
	/// numeroDeVoltas. Otherwise it crouches, aims again and sets jumping, with the same arc as
	/// Fire but with phases of 0.3, 0.2 and 0.2 s.
	/// </summary>
	public virtual IEnumerator StartJump()
	{
		eyeAnim.blink = true;
		rightl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		leftl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		voltas += 1f;
		if (voltas == numeroDeVoltas)
		{
			StartCoroutine_Auto(NextAttack());
			yield break;
		}
		yield return new WaitForSeconds(0.4f);
		Vector3 position = transform.position;
		position.y += Mathf.Sign(-deltaY) * 0.15f;
		transform.position = position;
		Vector3 rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y += Mathf.Sign(deltaY) * 0.15f;
		rightl.transform.localPosition = rightLegPosition;
		Vector3 leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y += Mathf.Sign(deltaY) * 0.15f;
		leftl.transform.localPosition = leftLegPosition;
		yield return new WaitForSeconds(0.4f);
		position = transform.position;
		position.y += Mathf.Sign(deltaY) * 0.15f;
		transform.position = position;
		rightLegPosition = rightl.transform.localPosition;
		rightLegPosition.y += Mathf.Sign(-deltaY) * 0.15f;
		rightl.transform.localPosition = rightLegPosition;
		leftLegPosition = leftl.transform.localPosition;
		leftLegPosition.y += Mathf.Sign(-deltaY) * 0.15f;
		leftl.transform.localPosition = leftLegPosition;
		FindPlayer();
		jumping = true;
		eyeAnim.look = true;
		jumpDeltaY = deltaY;
		rightl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.6f, 0f));
		leftl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.6f, 0f));
		yield return new WaitForSeconds(0.3f);
		jumpDeltaY /= 2f;
		yield return new WaitForSeconds(0.2f);
		jumpDeltaY = -jumpDeltaY / 2f;
		yield return new WaitForSeconds(0.2f);
		jumpDeltaY = -deltaY;
	}

	/// <summary>
	/// Shows four head frames at x 0.125, 0.25, 0.375 and 0.5, 0.15 s apart. It also sets offset.y
	/// to 0.
	/// </summary>
	public virtual IEnumerator OpenShelter()
	{
		frames = 0;
		offset = Vector2.zero;
		while (frames < 4)
		{
			offset.x += 0.125f;
			head.renderer.material.SetTextureOffset("_MainTex", offset);
			frames++;
			yield return new WaitForSeconds(0.15f);
		}
	}

	/// <summary>
	/// Runs OpenShelter in reverse, starting from 0.5 and showing 0.375, 0.25, 0.125 and 0.
	/// </summary>
	public virtual IEnumerator CloseShelter()
	{
		frames = 0;
		offset.x = 0.5f;
		while (frames < 4)
		{
			offset.x -= 0.125f;
			head.renderer.material.SetTextureOffset("_MainTex", offset);
			frames++;
			yield return new WaitForSeconds(0.15f);
		}
	}

	/// <summary>
	/// Lowers the cannon 0.25 units twice, around three head frames at 0.625, 0.75 and 0.875. It
	/// starts from 0.5, the last frame of OpenShelter.
	/// </summary>
	public virtual IEnumerator CannonOut()
	{
		Vector3 cannonPosition = canon.transform.localPosition;
		cannonPosition.y -= 0.25f;
		canon.transform.localPosition = cannonPosition;
		yield return new WaitForSeconds(0.15f);
		frames = 0;
		offset.x = 0.5f;
		while (frames < 3)
		{
			offset.x += 0.125f;
			head.renderer.material.SetTextureOffset("_MainTex", offset);
			frames++;
			yield return new WaitForSeconds(0.15f);
		}
		cannonPosition = canon.transform.localPosition;
		cannonPosition.y -= 0.25f;
		canon.transform.localPosition = cannonPosition;
		yield return new WaitForSeconds(0.15f);
	}

	/// <summary>
	/// Reverses CannonOut: it shows frames 0.75, 0.625 and 0.5, then raises the cannon 0.25 units
	/// twice, undoing the 0.5 units of lowering.
	/// </summary>
	public virtual IEnumerator CannonIn()
	{
		frames = 0;
		offset.x = 0.875f;
		while (frames < 3)
		{
			offset.x -= 0.125f;
			head.renderer.material.SetTextureOffset("_MainTex", offset);
			frames++;
			yield return new WaitForSeconds(0.15f);
		}
		frames = 0;
		while (frames < 2)
		{
			Vector3 cannonPosition = canon.transform.localPosition;
			cannonPosition.y += 0.25f;
			canon.transform.localPosition = cannonPosition;
			yield return new WaitForSeconds(0.15f);
			frames++;
		}
	}

	/// <summary>
	/// Raises the body's local y to the sign of deltaY × 1.3, then × 2.25 after 0.2 s, with leg
	/// texture frames 0.6 and then 0.8.
	/// </summary>
	public virtual IEnumerator StandUp()
	{
		Vector3 bodyPosition = body.transform.localPosition;
		bodyPosition.y = 0f;
		body.transform.localPosition = bodyPosition;
		bodyPosition = body.transform.localPosition;
		bodyPosition.y = Mathf.Sign(deltaY) * 1.3f;
		body.transform.localPosition = bodyPosition;
		rightl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.6f, 0f));
		leftl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.6f, 0f));
		yield return new WaitForSeconds(0.2f);
		bodyPosition = body.transform.localPosition;
		bodyPosition.y = Mathf.Sign(deltaY) * 2.25f;
		body.transform.localPosition = bodyPosition;
		rightl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.8f, 0f));
		leftl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.8f, 0f));
	}

	/// <summary>
	/// Reverses StandUp, stepping through 1.3 and then 0 with leg frames 0.6 and then 0.
	/// </summary>
	public virtual IEnumerator StandDown()
	{
		Vector3 bodyPosition = body.transform.localPosition;
		bodyPosition.y = Mathf.Sign(deltaY) * 1.3f;
		body.transform.localPosition = bodyPosition;
		rightl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.6f, 0f));
		leftl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.6f, 0f));
		yield return new WaitForSeconds(0.2f);
		bodyPosition = body.transform.localPosition;
		bodyPosition.y = 0f;
		body.transform.localPosition = bodyPosition;
		rightl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		leftl.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
	}

	/// <summary>
	/// Turns off both legs' tile animation and resets their offset, index and material offset to 0,
	/// so the legs show the first tile.
	/// </summary>
	public virtual void LegStop()
	{
		((AnimatedTiles)rightl.GetComponent(typeof(AnimatedTiles))).enabled = false;
		((AnimatedTiles)rightl.GetComponent(typeof(AnimatedTiles))).offset = Vector2.zero;
		((AnimatedTiles)rightl.GetComponent(typeof(AnimatedTiles))).index = 0;
		rightl.renderer.material.SetTextureOffset("_MainTex", Vector2.zero);
		((AnimatedTiles)leftl.GetComponent(typeof(AnimatedTiles))).enabled = false;
		((AnimatedTiles)leftl.GetComponent(typeof(AnimatedTiles))).offset = Vector2.zero;
		((AnimatedTiles)leftl.GetComponent(typeof(AnimatedTiles))).index = 0;
		leftl.renderer.material.SetTextureOffset("_MainTex", Vector2.zero);
	}
}
