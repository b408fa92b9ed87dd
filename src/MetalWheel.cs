/*
 * Crawls an object along surfaces, moving on only one axis at a time and switching between them
 * based on raycasts against collisionMask. Meeting a wall turns horizontal travel into vertical
 * travel. Running past the end of the surface below also turns the wheel onto the other axis, and
 * it reverses the axis it was moving on. Speeds are the original values times speed, with the
 * horizontal sign aimed at the player on enable. Checar returns the object to its start when it
 * has stalled far from the camera.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class MetalWheel : MonoBehaviour {
	[HideInInspector]
	public float deltaX = 0;
	[HideInInspector]
	public float deltaY = 0;
	
	[HideInInspector]
	public Vector3 finalMovement;
	
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	
	public LayerMask collisionMask;
	
	public bool horizontal;
	[HideInInspector]
	public GameObject player;
	
	public float originalDeltaX = 0;
	public float originalDeltaY = 0;
	public Vector3 originalMovement;
	
	public float speed = 0;
	[HideInInspector]
	public Vector3 lastPos;
	
	[HideInInspector]
	public Vector3 originalPos;
	
	/// <summary>
	/// Runs after the first OnEnable. After 0.3 seconds it sets deltaX from the signed
	/// originalDeltaX, replacing the player-facing sign that OnEnable chose.
	/// </summary>
	public IEnumerator Start (){
		originalPos = transform.position;
		yield return new WaitForSeconds(0.3f);
		horizontal = true;
		deltaX = originalDeltaX*speed;
		deltaY = originalDeltaY*speed;
		finalMovement = originalMovement*speed;
	}
	
	public void OnEnable (){
		StopAllCoroutines();
		
		StartCoroutine(Checar());
		
		horizontal = true;
		finalMovement = Vector3.zero;
		// Speed magnitudes come from absolute values, and the sign is negated when the player is
		// to the left. For example, originalDeltaX 3 and speed 2 give deltaX 6, or -6 when the
		// player's x is smaller. deltaY keeps its sign.
		finalMovement.x = Mathf.Abs(originalMovement.x)*speed;
		deltaX = Mathf.Abs(originalDeltaX)*speed;
		deltaY = originalDeltaY*speed;
		
		// OnEnable needs a Player-tagged object, because its position is read right after this.
		player = GameObject.FindWithTag("Player");
		
		if((player.transform.position.x < transform.position.x)){
			finalMovement.x = -Mathf.Abs(originalMovement.x*speed);
			deltaX = -Mathf.Abs(originalDeltaX*speed);
		
		}
		
		StartCoroutine(Desmembrar());
	}
	
	public IEnumerator Desmembrar (){
		yield return new WaitForSeconds(0.4f);
		// The object leaves its parent after 0.4 seconds, but only if it has no children of its
		// own.
		if(transform.childCount == 0)
			transform.parent = null;
	}
	
	public IEnumerator Checar (){
		yield return new WaitForSeconds(1);
		while(enabled){
			// Every 0.7 seconds, the wheel is sent back to originalPos when it moved less than 0.1
			// since the last check and that start point is more than 15 units horizontally from
			// CameraOrto.
			if(Vector3.Distance(transform.position, lastPos) < 0.1f)
				if(Mathf.Abs(originalPos.x - GameObject.Find("CameraOrto").transform.position.x) > 15)
					transform.position = originalPos;
			
			lastPos = transform.position;
			yield return new WaitForSeconds(0.7f);
		}
	}
	
	public void Update (){
		
		// No movement happens unless time runs at normal scale.
		if(Time.timeScale != 1)
			return; 
		
		//move only if is visible
		if(renderer.isVisible){
		
			
			if(horizontal){
				//cast a ray to check if has an obstacle in front of it
				ray = new Ray(transform.position, new Vector2(deltaX, 0));
				
				// A wall within 0.5 ahead switches the wheel to vertical travel. If a surface lies
				// within 0.7 in the current deltaY direction, deltaY flips so the wheel moves away
				// from it.
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask) && hit.distance < 0.5f){
					horizontal = false;
				
					finalMovement.x = 0;
				
					ray = new Ray(transform.position, new Vector2(0, deltaY));
					
					if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)){
						if(hit.distance < 0.7f)
							deltaY = -deltaY;
					}
					
					finalMovement.y = deltaY;
				}else if(horizontal){

					// Probes in the deltaY direction from the front edge (0.7 ahead), the centre
					// and the back (0.5 behind). Only when all three hit farther than 0.7 has the
					// surface ended under the whole body. The wheel then turns vertical and
					// reverses deltaX for its next horizontal leg. If any probe misses entirely,
					// nothing changes.
					ray = new Ray(transform.position + new Vector3(0.7f*Mathf.Sign(deltaX), 0, 0), new Vector2(0, deltaY));
					if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)){
						if(hit.distance > 0.7f){
							ray = new Ray(transform.position, new Vector2(0, deltaY));
							if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)){
								if(hit.distance > 0.7f){
									ray = new Ray(transform.position - new Vector3(0.5f*Mathf.Sign(deltaX), 0, 0), new Vector2(0, deltaY));
										if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)){
											if(hit.distance > 0.7f){
												horizontal = false;
								
												finalMovement.y = deltaY;
												finalMovement.x = 0;
												deltaX = -deltaX;
											}
										}
								}
							}
						}
					}
				}
			}else{
		
				ray = new Ray(transform.position, new Vector2(0, deltaY));
			
				// Mirrors the horizontal case with the axes swapped: a surface within 0.5 in the
				// vertical direction switches the wheel back to horizontal travel.
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask) && hit.distance < 0.5f){
					horizontal = true;
				
					finalMovement.y = 0;
				
					ray = new Ray(transform.position, new Vector2(deltaX, 0));
					if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)){
						if(hit.distance < 0.7f)
						deltaX = -deltaX;
					}
				
					finalMovement.x = deltaX;
				}else if(!horizontal){
					ray = new Ray(transform.position + new Vector3(0, 0.7f*Mathf.Sign(deltaY), 0), new Vector2(deltaX, 0));
					if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)){
						if(hit.distance > 0.7f){
							ray = new Ray(transform.position, new Vector2(deltaX, 0));
							if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)){
								if(hit.distance > 0.7f){
									ray = new Ray(transform.position - new Vector3(0, 0.5f*Mathf.Sign(deltaY), 0), new Vector2(deltaX, 0));
									if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)){
											if(hit.distance > 0.7f){
												horizontal = true;
								
												finalMovement.y = 0;
												finalMovement.x = deltaX;
												deltaY = -deltaY;
											}
									}
								}
							}
						}
					}
				}
			}
		
		// Uses PlayerController.myDeltaTime rather than Time.deltaTime, and applies only while the
		// object is visible.
		transform.position += finalMovement*PlayerController.myDeltaTime;
		}
	}
}
