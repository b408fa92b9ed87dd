/*
 * Runs an enemy that alternates between standing and dashing sideways. Start waits a second and
 * hands off to NextAttack, which pauses 0.7 seconds and then either plays the attached Animation
 * or sets dash. While dash is set, Update moves the object each frame; on hitting something in
 * collisionMask it stops, mirrors the object and calls NextAttack again. The other public methods
 * each set a fixed horizontal offset on the sprite's main texture.
 */
using UnityEngine;
using System.Collections;

public class BlueRanger : MonoBehaviour
{

	[HideInInspector]
	public int aleatorio;
	public GameObject sprite;
	[HideInInspector]
	public bool dash;
	[HideInInspector]
	public float deltaX;
	public LayerMask collisionMask;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;

	public IEnumerator  Start ()
	{
		yield return new WaitForSeconds (1);
		sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0));
		deltaX = -9;
		StartCoroutine (NextAttack ());
	}

	public IEnumerator  NextAttack ()
	{	
		//Stand
		sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0));
		// Dashes against the way the scale faces: scale.x 1 gives deltaX -9, and after Update
		// flips scale.x to -1 the next dash gets +9.
		deltaX = -Mathf.Sign (transform.localScale.x) * 9;
		yield return new WaitForSeconds (0.7f);
		// Random.Range with ints excludes 10, so 0 to 5 (six of ten values) play the animation and
		// 6 to 9 dash.
		aleatorio = Random.Range (0, 10);
		if (aleatorio < 6) {
			animation.Play ();
		} else {
			Dash ();
		}		
	}

	public void Dash ()
	{
		sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0.833f, 0));
		dash = true;
	}

	public void Stand ()
	{
		sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0));
	}

	public void NormalJump ()
	{
		sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0.333333f, 0));
	}

	public void Throw ()
	{
		sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0.4998f, 0));
	}

	public void StandNoSpear ()
	{
		sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0.1666f, 0));
	}

	public void DashNoSpear ()
	{
		sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0.6664f, 0));
	}

	public void DashSpear ()
	{
		sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0.833f, 0));
	}
	public void Update ()
	{
		if (dash) {
			Vector3 position = transform.position;
			position.x += (deltaX) * Time.deltaTime;
			transform.position = position;
			ray = new Ray (transform.position, new Vector2 (deltaX, 0));
			if (Physics.Raycast (ray, out hit, 1, collisionMask)) {
				deltaX = 0;
				dash = false;
				sprite.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0));
				Vector3 scale = transform.localScale;
				scale.x = -transform.localScale.x;
				transform.localScale = scale;
				StartCoroutine (NextAttack ());
			}
		}
	}
}
