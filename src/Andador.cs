/*
 * An enemy that faces the player when enabled and then loops between jumping forward and crouching
 * to shoot. NextAttack picks StartJump or the Crouch coroutine. Crouch calls NextAttack again when
 * it ends. Jump only sets moving for 1.2 seconds and does not pick a next action; after a Fall,
 * the landing branch in Update calls NextAttack. Apart from this loop, Start schedules Fire at a
 * fixed period, and Fire spawns a bullet only while the renderer is visible.
 */
using UnityEngine;
using System.Collections;

public class Andador : MonoBehaviour {

	/// <summary>
	/// Its sign is the direction of travel. Update moves the parent by velocidade per second while
	/// moving, and StartJump aims its probes with Mathf.Sign of it.
	/// </summary>
	public float velocidade;
	public bool canJump;
	public LayerMask collisionMask;

	public GameObject bala;
	public float frequenciaTiro;
	[HideInInspector]
	public GameObject balaAtual;

	[HideInInspector]
	public GameObject gun;
	[HideInInspector]
	public bool moving;
	[HideInInspector]
	public bool falling;
	[HideInInspector]
	public GameObject player;
	/// <summary>
	/// Holds the random draw in NextAttack and counts ground hits in StartJump.
	/// </summary>
	[HideInInspector]
	public float i;
	[HideInInspector]
	public int f;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;

	
	void OnEnable () {

		transform.localPosition = Vector3.zero;
		gun = transform.GetChild(0).gameObject;
		moving = false;
		falling = false;
		player = GameObject.FindWithTag("Player");
		// A negative x scale faces right, and Fire shoots along -scale.x. So when the player is on
		// the right, scale is -1 and bullets go +6. Velocity takes the opposite sign to scale.x.
		if(player.transform.position.x > transform.position.x)
		{
			var scale = transform.localScale;
			scale.x = -1;
			transform.localScale = scale;
			velocidade = Mathf.Abs(velocidade);
		} else
		{
			var scale = transform.localScale;
			scale.x = 1;
			transform.localScale = scale;
			velocidade = -Mathf.Abs(velocidade);
		}
	 	NextAttack();
		

	}

	void Start () {
				
		gun = transform.GetChild(0).gameObject;
		// The first shot comes after frequenciaTiro seconds and then every frequenciaTiro seconds,
		// separate from the single shot Crouch fires.
		InvokeRepeating("Fire", frequenciaTiro, frequenciaTiro);
	}
	
	void Update () {

		if(moving)
		{
			// The parent is moved rather than this transform, so the local offset that falling
			// builds up is kept until landing snaps it.
			var parentPos = transform.parent.position;
			parentPos.x = parentPos.x + velocidade*Time.deltaTime;
			transform.parent.position = parentPos;
		}

		if (falling)
		{
			
			var pos = transform.position;
			// Drops at 4 units per second.
			pos.y = pos.y - 4 * Time.deltaTime;
			transform.position = pos;

			ray = new Ray(transform.position, new Vector2(0, -1));
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask))
			{
				// Landing needs ground between 1.4 and 1.6 units below. At 4 units/s and 60 fps
				// each step is about 0.067, so the 0.2 window spans about three frames. Ground
				// tagged Moving never counts.
				if(hit.distance < 1.6f && hit.distance > 1.4f && hit.transform.gameObject.tag != "Moving")
				{
					falling = false;
					moving = false;
					// Moves the parent to the fallen position, then zeroes the local offset so the
					// object sits back at the parent's origin.
					transform.parent.transform.position = transform.position;
					transform.localPosition = Vector3.zero;
					
					NextAttack();
				}
			}
		}
	}

	IEnumerator Jump () {
		// Offsets of a third and two thirds pick frames in a horizontal texture strip; zero is the
		// standing frame.
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.3333333f, 0));
		yield return new WaitForSeconds(0.3f);
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.6666666f, 0));
		var center = ((BoxCollider)GetComponent(typeof(BoxCollider))).center;
		center.y = -0.1f;
		((BoxCollider)GetComponent(typeof(BoxCollider))).center = center;

		yield return new WaitForSeconds(0.3f);
		var gunPosition = gun.transform.localPosition;
		gunPosition.y = -0.1f;
		gun.transform.localPosition = gunPosition;

		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.3333333f, 0));
		yield return new WaitForSeconds(0.1f);

		center = ((BoxCollider)GetComponent(typeof(BoxCollider))).center;
		center.y = 0.2f;
		((BoxCollider)GetComponent(typeof(BoxCollider))).center = center;

		renderer.material.SetTextureOffset ("_MainTex", Vector2.zero);
		gunPosition = gun.transform.localPosition;
		gunPosition.y = 0.1f;
		gun.transform.localPosition = gunPosition;



		// At a velocidade of 2, the 1.2 s of movement carries the parent 2.4 units, unless
		// StopMoving clears the flag sooner.
		moving = true;
		yield return new WaitForSeconds(1.2f);
		if (moving)
			moving = false;
	}

	public void NextAttack() {
		// While an animation is playing nothing is chosen, and the loop stops until something
		// calls this again.
		if(!animation.isPlaying)
		{
			i = Random.value;
			// Random.value lies in [0,1], so a jump is tried about 60% of the time when canJump is
			// set.
			if(i > 0.4f && canJump == true) {
				StartJump();
			} else 
				StartCoroutine(Crouch());
		}
		
	}

	IEnumerator Crouch() {

		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.3333333f, 0));
		yield return new WaitForSeconds(0.15f);
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.6666666f, 0));
		var gunPosition = gun.transform.localPosition;
		gunPosition.y = -0.1f;
		gun.transform.localPosition = gunPosition;

		var center = ((BoxCollider)GetComponent(typeof(BoxCollider))).center;
		center.y = -0.1f;
		((BoxCollider)GetComponent(typeof(BoxCollider))).center = center;

		// Fires 0.65 s after the crouch starts. Standing resumes at 1.15 s and the gun resets at
		// 1.25 s, so with the final 1 s wait a crouch cycle takes about 2.25 s.
		yield return new WaitForSeconds(0.5f);
		Fire();
		yield return new WaitForSeconds(0.5f);
		
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.3333333f, 0));
		center = ((BoxCollider)GetComponent(typeof(BoxCollider))).center;
		center.y = 0.2f;
		((BoxCollider)GetComponent(typeof(BoxCollider))).center = center;

		yield return new WaitForSeconds(0.1f);

		renderer.material.SetTextureOffset ("_MainTex", Vector2.zero);
		gunPosition = gun.transform.localPosition;
		gunPosition.y = 0.1f;
		gun.transform.localPosition = gunPosition;

		yield return new WaitForSeconds(1);
		NextAttack();
	}

	public void StartJump () {

		// A horizontal probe from 1 unit above the origin, in the direction of travel. A wall
		// closer than 4 units cancels the jump and picks again.
		ray = new Ray(transform.position + new Vector3(0, 1, 0), new Vector2(Mathf.Sign(velocidade), 0));
		if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask))
			if(hit.distance < 4)
				NextAttack();
			else
				StartCoroutine(Jump());
		else {
			i = 0;
			for(f = 0; f < 2; f++)
			{
				// With no wall, two downward probes run 1 and 2 units ahead. For a negative
				// velocidade they are at x-1 and x-2. A hit counts only when it is not tagged
				// Hole.
				ray = new Ray(transform.position + new Vector3(Mathf.Sign(velocidade)*(1+1*f), 1, 0), new Vector2(0, -1));
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask) && hit.transform.gameObject.tag != "Hole")
					i = i+1;
			}

			// If either spot has ground, it jumps; if both are missing, it picks again.
			if(i > 0)
				StartCoroutine(Jump());
			else
				NextAttack();
			
		}
	
		

	}

	public void StopMoving() {
		moving = false;
	}

	public void Fall () {
		falling = true;
	}

	public void Fire() {
		if(renderer.isVisible) {
			// The bala prefab must carry a Move component, whose movement sets the bullet's
			// course.
			balaAtual = (GameObject)Instantiate (bala, gun.transform.position, Quaternion.Euler (Vector3.zero));
			((Move)balaAtual.GetComponent(typeof(Move))).movement = new Vector3(-transform.localScale.x*6,0,0);
		}
	}
}
