/*
 * Drops the object with acceleration 30 until one of two downward rays at x offsets -1 and +1
 * finds ground within 1.275. It then rests the object 1.275 above the hit, stops moving and
 * enables Aranha.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AranhaDrop : MonoBehaviour {
	public float deltaY;
	
	public Ray ray;
	public RaycastHit hit;
	public LayerMask collisionMask;

	public bool moving;

	public int i;
	
	void Start(){
		moving=true;
		renderer.material.SetTextureOffset("_MainTex",new Vector2(0.75f,0));
	}
	void Update () {
		if(moving){
			deltaY+=-Time.deltaTime*30;
			Vector3 posicao=transform.position;
			posicao.y+=deltaY*Time.deltaTime;
			transform.position=posicao;
			
			//raycasts de cima e baixo
			for (i = 0; i < 2; i ++) {
				ray = new Ray (transform.position + (Vector3)new Vector2(-1+i*2,0), new Vector2(0,deltaY));
				if (Physics.Raycast (ray, out hit,Mathf.Infinity,collisionMask)) {
					//atualiza o movimento no eixo Y
					if(deltaY>0 && hit.distance<0.3f) deltaY=-3;
					if(deltaY<0 && hit.distance<1.275f)  {
						deltaY=0;
						posicao=transform.position;
						posicao.y=hit.point.y+1.275f;
						transform.position=posicao;
						moving=false;
						GetComponent<Aranha>().enabled=true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Destroys the object if it is still not visible two seconds after leaving every camera's
	/// view.
	/// </summary>
	IEnumerator OnBecameInvisible () {
		yield return new WaitForSeconds(2);
		if(renderer.isVisible==false)Destroy(gameObject);
	}
}
