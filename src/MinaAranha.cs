/*
 * Runs a buried mine. On enable it snaps to the ground once, hides its collider and polls for the
 * player. When the player comes within 3 units horizontally, it leaps out, animates by swapping
 * texture halves, and hops toward the player every few seconds. Update then applies gravity and
 * ray-based collisions until the object is re-enabled and buried again.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class MinaAranha : MonoBehaviour {
	
	[HideInInspector]
	public Vector3 originPos;
	
	[HideInInspector]
	public bool enterrado;
	
	[HideInInspector]
	public float deltaX;
	[HideInInspector]
	public float deltaY;
	[HideInInspector]
	public int i;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public GameObject luz;
	
	public LayerMask collisionMask;
	
	public void OnEnable (){
		// An offset of 0.5 shows the right half of the texture, and 0 shows the left half.
		// SpriteAnim alternates between these two frames.
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
		
		// A zero originPos marks that no position has been recorded yet. The mine is placed 0.5
		// below the ground hit at z 1 once, and every later enable reuses that spot.
		if(originPos == Vector3.zero){
			ray = new Ray(transform.position, new Vector2(0, -1));
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)){
				transform.position = new Vector3(transform.position.x, hit.point.y - 0.5f, transform.position.z);
			}
			transform.position = new Vector3(transform.position.x, transform.position.y, 1);
			
			originPos = transform.position;
		}
		
		collider.enabled = false;
		luz.SetActive(true);
		enterrado = true;
		transform.position = originPos;
			
		StartCoroutine(ChecarJogador());
	}
	
	public IEnumerator SpriteAnim (){
		while(!enterrado){
			luz.SetActive(false);
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			yield return new WaitForSeconds(0.2f);
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	public IEnumerator ProcurarJogador (){
		while(!enterrado){
			yield return new WaitForSeconds(1.5f);
			// Every 1.5 seconds it re-aims horizontally at 6 units per second. Every 3 seconds it
			// also jumps with deltaY 10, but only when it is not rising.
			if(deltaY <= 0 && GameObject.FindWithTag("Player") != null){
				deltaX = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - transform.position.x)*6;
			}
			yield return new WaitForSeconds(1.5f);
			
			if(deltaY <= 0 && GameObject.FindWithTag("Player") != null){
				deltaY = 10;
				deltaX = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - transform.position.x)*6;
			}
		}
	}
	
	public IEnumerator ChecarJogador (){
		while(enterrado){
			yield return new WaitForSeconds(0.1f);
			
			if(GameObject.FindWithTag("Player") != null)
				if(Mathf.Abs(transform.position.x - GameObject.FindWithTag("Player").transform.position.x) < 3){
					enterrado = false;
					deltaY = 13;
					StartCoroutine(SpriteAnim());
					StartCoroutine(ProcurarJogador());
					collider.enabled = true;
					deltaX = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - transform.position.x)*6;
				}
		}
	}

	public void Update (){
		if(!enterrado){
		
			// Gravity takes 20 units per second off the vertical speed each second.
			deltaY -= 20*Time.deltaTime;
			
			for (i = 0; i < 2; i++)
			{
				// Two rays at x -0.75 and +0.75 start 1 unit out in the direction of vertical
				// travel and are as long as this frame's step. Any hit ends with deltaY 0: for
				// example, 5 becomes -5 and then 0.
				ray = new Ray(transform.position + new Vector3(-0.75f + i*1.5f, Mathf.Sign(deltaY)*1, 0), new Vector2(0, deltaY));
				
				if(Physics.Raycast(ray, out hit, Mathf.Abs(deltaY)*Time.deltaTime, collisionMask)){
					if(deltaY > 0)
						deltaY = -deltaY;
					
					if(deltaY < 0)
						deltaY = 0;
				}
			}
			
			// The wall probe starts 0.7 ahead and 0.4 down. A hit within this frame's step
			// reverses deltaX.
			ray = new Ray(transform.position + new Vector3(0.7f*Mathf.Sign(deltaX), -0.4f, 0), new Vector2(deltaX, 0));
			print(deltaX);
			if(deltaX != 0 && Physics.Raycast(ray, out hit, Mathf.Abs(deltaX)*Time.deltaTime, collisionMask))
				deltaX = -deltaX;
			
			// Mathf.Sign(0) is 1, so a mine that is standing still gets x scale -2.
			transform.localScale = new Vector3(-Mathf.Sign(deltaX)*2, transform.localScale.y, transform.localScale.z);
			
			transform.position = new Vector3(transform.position.x + deltaX*Time.deltaTime, transform.position.y, transform.position.z);
			transform.position = new Vector3(transform.position.x, transform.position.y + deltaY*Time.deltaTime, transform.position.z);
		}
	}
}
