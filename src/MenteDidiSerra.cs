/*
 * Patrols a saw horizontally. It flips direction when a raycast ahead hits something and keeps the
 * saw's spin matched to the direction of travel.
 */
using UnityEngine;
using System.Collections;

public class MenteDidiSerra : MonoBehaviour {
	public float velocidade;
	public Rotate serra;
	[HideInInspector]
	public Transform myTransform;
	[HideInInspector]
	public int originalDeltaX, deltaX, i;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public LayerMask collisionMask;



	// Use this for initialization
	public virtual void OnEnable () {
		myTransform = transform;
		// Only the first enable reads the sign of velocidade, because the lines below make
		// velocidade positive; later enables restart in that first direction, and a velocidade of
		// 0 gives sign 1.
		if (originalDeltaX == 0)
			originalDeltaX = (int) Mathf.Sign(velocidade);
		deltaX = (int)Mathf.Sign(originalDeltaX);
		serra.velocidade = Mathf.Sign(deltaX) * -2;
		velocidade = Mathf.Abs(velocidade);
		StartCoroutine("CheckCollision");
	}

	public virtual IEnumerator CheckCollision () {
		while (true) {
			// The offsets truncate to -2, 0 and 2: -2.5 becomes -2, then 0.5 becomes 0, 2.5
			// becomes 2, and 4.5 ends the loop.
			for (i = (int)-2.5f; i <= 2.5f; i = (int)(i + 2.5f)) {
				ray = new Ray(transform.position + (Vector3)new Vector2(0, i), new Vector2(deltaX, 0));
				// The first ray that hits within 3 units reverses both travel and spin; the checks
				// repeat every 0.3 seconds.
				if (Physics.Raycast(ray, out hit, 3, collisionMask)) {
					deltaX *= -1;
					serra.velocidade = Mathf.Sign(deltaX) * -2;
					break;
				}
			}
			yield return new WaitForSeconds(0.3f);
		}
	}

	// Update is called once per frame
	public virtual void Update () {
		Vector3 pos = myTransform.position;
		pos.x += velocidade * deltaX * PlayerController.myDeltaTime;
		myTransform.position = pos;
	}
}
