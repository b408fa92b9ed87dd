/*
 * Moves a level-select cursor with the raw axes once a 1.5-second start delay has passed, which
 * also activates menuPause. Each frame a ray is cast along the intended direction against
 * collisionMask, and the whole move is cancelled when a hit is closer than 0.8 units. Touching an
 * object writes its name into nomeDaFase and enables the first child of the object named after it
 * plus " HUD". Leaving reverses both.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Cursor : MonoBehaviour {
	
	public GameObject nomeDaFase;
	public float speed;
	public Ray ray;
	public RaycastHit hit;
	public LayerMask collisionMask;
	
	[HideInInspector]
	public float deltaX;
	[HideInInspector]
	public float deltaY;
	[HideInInspector]
	public Vector2 finalMovement;
	[HideInInspector]
	public bool move = false;
	public GameObject menuPause;

	public IEnumerator Start () {
		yield return new WaitForSeconds(1.5f);
		menuPause.SetActive(true);
		move = true;
	}
	
	public void Update () {
		if(move)
		{
			deltaX = speed * Input.GetAxisRaw("Horizontal");
			deltaY = speed * Input.GetAxisRaw("Vertical");
			finalMovement = new Vector2(deltaX, deltaY);
			
			ray = new Ray(transform.position, new Vector2(deltaX,deltaY));	
			
			if((Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)) && hit.distance < 0.8f)
			{
				finalMovement = Vector2.zero;
			}
	
			transform.position += (Vector3)(finalMovement * Time.deltaTime);
		}
	}
	
	public void OnCollisionEnter(Collision collision)
	{
		Debug.Log("oi");
		nomeDaFase.GetComponent<TextMesh>().text = collision.gameObject.name;
		
		GameObject.Find(collision.gameObject.name + " HUD").transform.GetChild(0).gameObject.SetActive(true);
	}
	
	public void OnCollisionExit(Collision collision)
	{
		GameObject.Find(collision.gameObject.name + " HUD").transform.GetChild(0).gameObject.SetActive(false);
		nomeDaFase.GetComponent<TextMesh>().text = "SELECIONE A FASE";
	}
}
