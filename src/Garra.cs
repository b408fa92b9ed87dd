/*
 * Moves an object sideways inside a band around its parent's x. At random intervals, while it is
 * on screen, it stops, flashes between two texture offsets, drops to the ground found by a
 * downward raycast and then climbs back to its starting height. Update applies deltaX and deltaY
 * every frame. The two coroutines started in OnEnable change those speeds: CheckCollision reverses
 * deltaX at the band edges, and Cair runs the drop cycle. On the first enable OnEnable runs before
 * Start, so the edges and the starting height are still unset when the coroutines begin.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Garra : MonoBehaviour {

	public float deltaX;
	[HideInInspector]
	public float deltaY;
	[HideInInspector]
	public float randomNum;
	[HideInInspector]
	public float deltaXAntes;
	[HideInInspector]
	public float tetoPos;
	[HideInInspector]
	public float chaoPos;
	public float distancia;
	[HideInInspector]
	public float i;
	[HideInInspector]
	public float minPos;
	[HideInInspector]
	public float maxPos;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public LayerMask collisionMask; 

	public void Start () {
		deltaXAntes = deltaX;
		tetoPos = transform.position.y;
		// The band is inset by 1.6 on each side. For example, a parent at x 10 with distancia 5
		// gives a band from 6.6 to 13.4.
		minPos = transform.parent.position.x - distancia + 1.6f;
		maxPos = transform.parent.position.x + distancia - 1.6f;
	}
	
	public void OnEnable () {
		// tetoPos is still 0 until Start has run, so the first enable skips this reset. Later
		// re-enables put the object back at its starting height and restore the saved sideways
		// speed.
		if (tetoPos != 0) {
			Vector3 pos = transform.position;
			pos.y = tetoPos;
			transform.position = pos;
			deltaY = 0;
			deltaX = deltaXAntes;
		}
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.3333f, 0));
		StartCoroutine(CheckCollision());
		StartCoroutine(Cair());
	}
	
	public IEnumerator Cair () {
		while (enabled) {
			// The integer overload is used, so the result is 0, 1 or 2 and the wait is 0.2, 1.2 or
			// 2.2 seconds.
			randomNum = Random.Range(0, 3);
			yield return new WaitForSeconds(0.2f + randomNum);
			if (renderer.isVisible) {
				deltaXAntes = deltaX;
				deltaX = 0;
				// Four flash cycles of 0.2 seconds each take 0.8 seconds before the drop.
				for (i = 0; i < 4; i++){
					renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.6666f, 0));
					yield return new WaitForSeconds (0.1f);
					renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.3333f, 0));
					yield return new WaitForSeconds (0.1f);
				}
				deltaY = -8;
				ray = new Ray (transform.position, new Vector2 (0, -1));
				// If the ray hits nothing, chaoPos keeps its previous value, which is 0 on the
				// first drop.
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask)) 
					chaoPos = hit.point.y + 0.5f;
				while (enabled) {
					// Update moves the object down at 8 units per second but this check runs only
					// every 0.05 seconds, so it can overshoot before being snapped back to
					// chaoPos.
					if (transform.position.y < chaoPos) {
						Vector3 pos = transform.position;
						pos.y = chaoPos;
						transform.position = pos;
						deltaY = 0;
						yield return new WaitForSeconds(0.2f);
						deltaY = 5;
						break;
					}
					yield return new WaitForSeconds (0.05f);
				}
				
				renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0));
				
				while (enabled) {
					// The climb at 5 units per second ends the same way, snapped back to the
					// starting height.
					if (transform.position.y > tetoPos) {
						Vector3 pos = transform.position;
						pos.y = tetoPos;
						transform.position = pos;
						deltaY = 0;
						break;
					}
					yield return new WaitForSeconds (0.05f);
				}
				deltaX = deltaXAntes;
				
				renderer.material.SetTextureOffset ("_MainTex", new Vector2(0.3333f, 0));
			}
		}
	}
	
	public IEnumerator CheckCollision () {
		while (enabled) {
			// The speed flips only while the object is moving outward past an edge, so it is not
			// flipped back while it is still outside and already returning.
			if ((deltaX > 0 && transform.position.x > maxPos) || (deltaX < 0 && transform.position.x < minPos)) 
				deltaX = -deltaX;
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	public void Update () {
		Vector3 pos = transform.position;
		pos.x += deltaX * Time.deltaTime;
		transform.position = pos;
		pos = transform.position;
		pos.y += deltaY * Time.deltaTime;
		transform.position = pos;
	}
}
