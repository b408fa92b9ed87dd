using UnityEngine;

/// <summary>
/// Walks sideways while on screen and reverses at walls and at other enemies, leaving sparks where
/// it turns.
/// </summary>
public class SpikeyMovement : MonoBehaviour
{
	public float velocity;
	public LayerMask collisionMask;
	public LayerMask inimigoLayer;
	public LayerMask playerMask;
	
	[HideInInspector]
	public Transform myTransform;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	[HideInInspector]
	public float f;
	
	public GameObject sparks;
	
	void Start()
	{ // Implicit cache of transform:
		myTransform = this.transform;

	}
		
	void Update ()
	{		
		if(renderer.isVisible){
			// The sign of velocity sets the walking direction, so flipping it turns the enemy
			// around.
			myTransform.position = new Vector3(myTransform.position.x + 
			(-myTransform.right.x * velocity * Time.deltaTime),
			myTransform.position.y,
			myTransform.position.z);
				
			// The probe starts 0.7 below the center, near the feet, and points along -velocity,
			// the way the enemy is heading.
			ray = new Ray(myTransform.position + (Vector3)new Vector2(0f, -0.7f), new Vector2(-velocity, 0));
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, collisionMask)){
				if(hit.distance < 1){ //Inverte a direção da Pluft quando detecta alguma parede
					velocity = -velocity;
					// The sparks are pulled 1 unit toward the camera on z so they draw in front of
					// the wall.
					Instantiate(sparks, hit.point + new Vector3(0, 0, -1), Quaternion.Euler(Vector3.zero));
					audio.Play();
				}
				// Limited to the wall distance, so only a player standing between the enemy and
				// the wall counts. It then takes an extra 1.5x step this frame.
				if (Physics.Raycast(ray, out hit, hit.distance,  playerMask)){ //Movimento estranho da Pluft corrigido
					myTransform.position = new Vector3(myTransform.position.x + 
					(-myTransform.right.x * velocity * 1.5f * Time.deltaTime),
					myTransform.position.y,
					myTransform.position.z);
				}
			}
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, inimigoLayer)){ //inveter a pluft caso ela encoste em alguém
				Debug.Log(hit.distance);
				if(hit.distance < 1){ //Inverte a direção da Pluft quando detecta algum inimigo
					velocity = -velocity;
					Instantiate(sparks, hit.point + new Vector3(0, 0, -1), Quaternion.Euler(Vector3.zero));
				}
			}
		}
	}
}
