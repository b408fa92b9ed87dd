/*
 * Drives a flying enemy that patrols one axis and shoots at the player. Start turns distance into
 * patrol bounds, and Update moves the bot along direction. Each OnEnable starts Checar, which runs
 * every 0.15 s: it faces the player, reverses at the bounds and casts rays forward and downward
 * against playerMask. A hit starts Fire or FireDown. Both attacks set texture offsets to pick
 * sprite frames and share the firing and justFired flags with Checar and Update.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class FlyingBot : MonoBehaviour {
	/// <summary>
	/// Patrol bounds on the chosen axis; Start never sets min above max.
	/// </summary>
	[HideInInspector]
	public float min;
	[HideInInspector]
	public float max;
	[HideInInspector]
	public Vector3 direction;
	
	public Vector3 distance;
	public float speed;
	
	/// <summary>
	/// While set, Update holds the bot still and Checar neither reverses nor scans. justFired then
	/// blocks scanning for one more second while the patrol resumes.
	/// </summary>
	[HideInInspector]
	public bool firing;
	[HideInInspector]
	public bool justFired;
	
	[HideInInspector]
	public bool vertical;
	
	[HideInInspector]
	public Vector3 originalPos;
	
	public GameObject balaH;
	public GameObject balaV;
	
	[HideInInspector]
	public GameObject balaAtual;
	
	[HideInInspector]
	public int i;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	
	public LayerMask playerMask;
	
	public void Start() 
	{
		originalPos = transform.position;
		
		// A nonzero y distance wins over x. Example: at y = 10 with distance.y = -4, direction.y
		// is -1, max is 10 and min is 6; with distance.y = 4 the bounds are 10 and 14.
		if(distance.y != 0)
		{
			vertical = true;
			direction.y = Mathf.Sign(distance.y);
			max = transform.position.y;
			min = transform.position.y + distance.y;
			if(distance.y > 0)
			{
				max = transform.position.y + distance.y;
				min = transform.position.y;
			}
		}else{
			direction.x = Mathf.Sign(distance.x);
			max = transform.position.x;
			min = transform.position.x + distance.x;
			if(distance.x > 0)
			{
				max = transform.position.x + distance.x;
				min = transform.position.x;
			}
		}
	}
	public void OnEnable() 
	{
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
		
		// Each re-enable resets the direction to the sign of distance, so the bot sets off the
		// same way as at the start; a vertical bot leaves x alone.
		if(distance.y != 0) direction.y = Mathf.Sign(distance.y);
		else if(distance.x != 0) direction.x = Mathf.Sign(distance.x);
		
		firing = false;
		justFired = false;
		
		StartCoroutine(Checar());
	}
	public void Update() 
	{
		// direction has one component of ±1, so speed is in units per second.
		if(!firing)transform.position += speed * direction * Time.deltaTime;
	}
	public IEnumerator Checar() 
	{
		yield return new WaitForSeconds(0.2f);
		
		while (gameObject.active)
		{
			yield return new WaitForSeconds(0.15f);
			
			LookPlayer();
			
			if(!firing) 
			{
				if(vertical)
				{
					// Bounds are tested only on each 0.15 s tick, so the bot can pass a bound by
					// up to speed × 0.15 before it turns.
					if((direction.y > 0 && transform.position.y > max) || (direction.y < 0 && transform.position.y < min))direction.y = -direction.y;
				}else{
					if((direction.x > 0 && transform.position.x > max) || (direction.x < 0 && transform.position.x < min))direction.x = -direction.x;
				}
				if(!justFired){
					// The two rays start at y - 0.25 and y + 0.25.
					for (i=0;i<2;i++)
					{
						// Each ray runs along -localScale.x, which LookPlayer has pointed toward
						// the player, for 20 units on playerMask layers only.
						ray = new Ray(transform.position + new Vector3(0, -0.25f + (i/2f), 0), new Vector3(-transform.localScale.x, 0, 0));
						Debug.DrawRay(ray.origin, ray.direction);
						
						if (Physics.Raycast(ray, out hit, 20, playerMask)) 
						{
							// StartCoroutine runs Fire up to its first yield at once, so firing is
							// already true when the downward scan below checks it.
							StartCoroutine(Fire 	());
							break;
						}
					}
					
					// Five downward rays at x offsets -2 to 2 look for the player below, unless a
					// forward shot has just started.
					if(!firing)
					for (i=0;i<5;i++)
					{
						ray = new Ray(transform.position + new Vector3(-2 + i, 0, 0), new Vector3(0, -1, 0));
						
						if (Physics.Raycast(ray, out hit, 20, playerMask)) 
						{
							StartCoroutine(FireDown 	());
							break;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Shows frame 0.5 for 0.2 s, then 0.75 for 0.2 s, fires two bullets 0.3 s apart and steps back
	/// through 0.5 to 0. firing clears about 1.4 s after the start.
	/// </summary>
	public IEnumerator Fire() 
	{
		firing = true;
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
		yield return new WaitForSeconds (0.2f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.75f, 0));
		
		yield return new WaitForSeconds (0.2f);
		
		for (i=0;i<2;i++)
		{
			// Bullets start 0 to 0.5 below the centre; with the extra -1 applied below, they sit 2
			// units in front on z.
			balaAtual = (GameObject)Instantiate (balaH, transform.position + new Vector3 (0, -0.5f + (UnityEngine.Random.value/2), -1), Quaternion.Euler (Vector3.zero));
			// The bullet's scale matches the bot's facing sign, and it gets movement.x of 6 toward
			// the player's side.
			balaAtual.transform.localScale = new Vector3(Mathf.Sign(transform.localScale.x), balaAtual.transform.localScale.y, balaAtual.transform.localScale.z);
			((Move)balaAtual.GetComponent(typeof(Move))).movement.x = 6 * -Mathf.Sign(transform.localScale.x);
			
			balaAtual.transform.position = new Vector3 (balaAtual.transform.position.x, balaAtual.transform.position.y, balaAtual.transform.position.z + -1);
			
			yield return new WaitForSeconds (0.3f);
		}
		
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
		
		yield return new WaitForSeconds (0.2f);
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0));
		
		yield return new WaitForSeconds (0.2f);
		
		firing = false;
		justFired = true;

		yield return new WaitForSeconds (1);
		justFired = false;
	}
	/// <summary>
	/// With no balaV set, this ends at once and leaves firing false, so patrolling and scanning go
	/// on as before.
	/// </summary>
	public IEnumerator FireDown() 
	{
		if(balaV != null)
		{
			firing = true;
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0.25f, 0));
			yield return new WaitForSeconds (0.3f);
			
			
			balaAtual = (GameObject)Instantiate (balaV, transform.position + new Vector3 (0, -0.3f, 1), Quaternion.Euler (Vector3.zero));
			yield return new WaitForSeconds (0.3f);
			
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			yield return new WaitForSeconds (0.2f);
			
			firing = false;
			justFired = true;
			
			yield return new WaitForSeconds (1);
			justFired = false;
		}
	}
	/// <summary>
	/// The player counts as left when both share the same x; the flip changes only scale, not
	/// position.
	/// </summary>
	public void LookPlayer() 

	{
		if(GameObject.FindWithTag("Player") != null)
		{
			transform.localScale = new Vector3 (Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			if(!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
			{
				transform.localScale = new Vector3 (-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			}
		}
	}
}
