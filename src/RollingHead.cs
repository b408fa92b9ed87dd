/*
 * A head that drops onto the ground and becomes a rolling mount once the player touches it. On
 * contact, the head follows the player's x, turns on its Rotate spin and sets the player's rolling
 * flag. If the player reference is lost after contact, it rolls right on its own. Past maxXPos it
 * stops once, turns off its collider and spin, and clears rolling.
 */
using System;
using UnityEngine;

[Serializable]
public class RollingHead : MonoBehaviour
{
	
	[HideInInspector] public Transform playerTrans;
	public float maxXPos;
	public LayerMask collisionMask;
	
	[HideInInspector] public bool stop, visto;
	[HideInInspector] public float deltaY;
	[HideInInspector] public Ray ray;
	[HideInInspector] public RaycastHit hit;
	[HideInInspector] public Transform myTransform;
	
	public virtual void Start()
	{
		myTransform = this.transform;
	}
	
	public virtual void Update()
	{
		
		if(!stop)
		{
			// Código da física
			deltaY -= 38 * Time.deltaTime;
			
			// A single ray from the centre points along deltaY. A landing happens only when
			// falling, within 3.6 units, and not on PlataformaInvisivel, which the head falls
			// through. The head then rests 3.5 above the hit.
			ray = new Ray(myTransform.position, new Vector2(0, deltaY));
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask))
			if(deltaY < 0)
			if(hit.distance < 3.6f)
				if(hit.transform.gameObject.name != "PlataformaInvisivel")
				{
					Vector3 landedPosition = myTransform.position;
					landedPosition.y = hit.point.y + 3.5f;
					myTransform.position = landedPosition;
					deltaY = 0;
				}
			
			Vector3 position = myTransform.position;
			position.y += deltaY * Time.deltaTime;
			myTransform.position = position;
			
			// Código pra quando o player montar na rooll
			if(playerTrans != null)
			{
				position = myTransform.position;
				// The Lerp factor is 12 times the frame time, about 0.2 at 60 fps. Each frame
				// therefore closes a fifth of the gap to one unit right of the player.
				position.x = Mathf.Lerp(myTransform.position.x, playerTrans.position.x + 1, Time.deltaTime * 12);
				myTransform.position = position;
			}
			else if(visto == true)
			{
				// Once seen, a lost player reference leaves the head rolling right at 14 units/s.
				position = myTransform.position;
				position.x += 14 * Time.deltaTime;
				myTransform.position = position;
			}
			
		}
		
		// Destruir depois de passar a coordenada X determinada
		if(myTransform.position.x > (maxXPos) && stop == false)
		{
			// Setting stop makes this block run only once, and it also freezes all movement above.
			stop = true;
			collider.enabled = false;
			if(GameObject.FindWithTag("Player") != null) ((MotoController)GameObject.FindWithTag("Player").GetComponent(typeof(MotoController))).rolling = false;
			((Rotate)GetComponent(typeof(Rotate))).enabled = false;
		}
		
	}
	
	public virtual void OnCollisionEnter(Collision hit)
	{
		
		if(hit.gameObject.tag == "Player") 
		{
			((MotoCameraMovement)GameObject.Find("CameraOrto").GetComponent(typeof(MotoCameraMovement))).moveVertical = true; // Ativar camera pra cima
			((MotoController)hit.gameObject.GetComponent(typeof(MotoController))).rolling = true;
			playerTrans = hit.gameObject.transform;
			((Rotate)GetComponent(typeof(Rotate))).enabled = true;
			collider.enabled = false;
			visto = true;
		}
		
	}
	
	public virtual void OnBecameVisible()
	{	
		Vector3 newAngles = this.transform.eulerAngles;
		newAngles.z = 30;
		this.transform.eulerAngles = newAngles;
	}
	
}
