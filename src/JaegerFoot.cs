/*
 * Moves an object in repeated hops. Parado waits in 2-second steps until the renderer is visible,
 * then launches it with vertical speed 12 and horizontal speed -8. Update pulls the vertical speed
 * down by 15 per second. While the object is falling, a rightward ray from raioEsquerda that hits
 * "Plataforma" stops it and restarts Parado, which shakes the camera if the object is visible.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class JaegerFoot : MonoBehaviour {

	[HideInInspector]
	public Ray ray;
	
	[HideInInspector]
	public RaycastHit hit;
	
	public LayerMask collisionMask;

	[HideInInspector]
	public float deltaY;
	
	[HideInInspector]
	public float deltaX;

	[HideInInspector]
	public bool moving;

	public Transform raioEsquerda;
	public Transform raioDireita;

	[HideInInspector]
	public float tamanhoRaio;


	public void OnEnable () {
		moving = false;
		StartCoroutine(Parado());
	}

	public void Start () {
		// The ray length is the horizontal gap between the two markers, so it spans the foot.
		tamanhoRaio = Mathf.Abs(raioEsquerda.position.x - raioDireita.position.x);
		StartCoroutine(Parado());
	}
	
	public void Update () {
		if(moving){
			deltaY -= 15 * Time.deltaTime;
			ray = new Ray(raioEsquerda.position, new Vector2(1, 0));	

			// Landing is tested only while falling, so a platform touched on the way up doesn't
			// stop the jump.
			if(deltaY <= 0 && Physics.Raycast(ray, out hit, tamanhoRaio, collisionMask) ){
				if( hit.transform.gameObject.name == "Plataforma"){
					moving = false;
					StartCoroutine(Parado());
					deltaY = 0;
				}
			}
			Vector3 position = transform.position;
			position.y += deltaY * Time.deltaTime;
			transform.position = position;
			position = transform.position;
			position.x += deltaX * Time.deltaTime;
			transform.position = position;

		}
	}

	public IEnumerator Parado () {
		if(renderer.isVisible == true){
			NewCameraMovement.shake = true;
		}
		for(;;){
			yield return new WaitForSeconds(2);
			if(renderer.isVisible == true){
				deltaY = 12;
				deltaX = -8;
				moving = true;
				break;
			}
		}
}
}
