/*
 * Steers a missile toward the Player-tagged object, moves it forward and destroys it after a fixed
 * time. Start re-aims the parent object every 0.4 seconds. Update pushes this child along its
 * local x axis and then carries the parent to that point. Destruir flashes the sprite five times
 * after two seconds, spawns the explosion and removes the parent, giving a lifetime of about three
 * seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class HommingMissle : MonoBehaviour
{
	[HideInInspector]
	public Transform player;

	[HideInInspector]
	public Vector3 dir;

	[HideInInspector]
	public float angle;

	[HideInInspector]
	public Quaternion q;

	[HideInInspector]
	public int i;

	public GameObject explosion;

	public Material flashMaterial;

	public Material spriteMaterial;

	public IEnumerator Start()
	{
		StartCoroutine_Auto(Destruir());
		while (true)
		{
			if (GameObject.FindWithTag("Player") != null)
			{
				player = GameObject.FindWithTag("Player").transform;
				dir = player.position - transform.position;
				// Atan2 gives radians; Rad2Deg converts to degrees for AngleAxis around the z
				// axis.
				angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
				q = Quaternion.AngleAxis(angle, Vector3.forward);
				// Only the parent is rotated, so the forward push in Update follows this heading.
				transform.parent.rotation = q;
			}
			yield return new WaitForSeconds(0.4f);
		}
	}

	public virtual void Update()
	{
		// Movement pauses whenever the time scale drops below 1, for example during slow motion or
		// a pause.
		if (!(Time.timeScale < 1f))
		{
			Vector3 localPosition = transform.localPosition;
			localPosition.x += 6f * PlayerController.myDeltaTime;
			transform.localPosition = localPosition;
			// The parent is moved to the child's new world position and the child is reset to its
			// local origin. This keeps the child at the origin while the parent travels.
			transform.parent.position = transform.position;
			transform.localPosition = Vector3.zero;
		}
	}

	public virtual IEnumerator Destruir()
	{
		yield return new WaitForSeconds(2f);
		i = 0;
		while (i < 5)
		{
			// Each pass swaps materials for 0.1 seconds twice, so the five flashes take one
			// second.
			renderer.material = flashMaterial;
			yield return new WaitForSeconds(0.1f);
			renderer.material = spriteMaterial;
			yield return new WaitForSeconds(0.1f);
			i++;
		}
		Instantiate(explosion, transform.position, Quaternion.Euler(Vector3.zero));
		Destroy(transform.parent.gameObject);
	}
}
