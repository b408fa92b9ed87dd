/*
 * An unmounted riding robot falls under its own gravity until it lands, and turns into a ridden
 * robot when a player touches it. Start turns the collider off for one second. Update casts three
 * vertical rays and snaps the object onto any surface closer than one unit. OnCollisionEnter hides
 * the player, spawns the roboMontaria prefab in place and hands it the player, health and facing,
 * then destroys this object. The static montou flag is shared by all instances, and once it is set
 * every later touch is ignored; nothing in this file clears it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RoboMontariaVazio : MonoBehaviour
{
	// Variaveis para os inimigos pegarem o RoboMontaria, colocar o RoboMontaria aqui na prefab desse vazio!
	public GameObject roboMontaria;
	public GameObject roboAtual;
	
	// Variável de controle para não montar múltiplas vezes
	[NonSerialized] public static bool montou = false;
	
	public LayerMask collisionMask;
	[HideInInspector] public Ray ray;
	[HideInInspector] public RaycastHit hit;
	[HideInInspector] public Transform myTransform;
	[HideInInspector] public float f;
	
	[HideInInspector] public float deltaY, gravidade;
	[HideInInspector] public Vector3 finalmovement;
	[HideInInspector] public bool stop;
	
	public virtual IEnumerator Start()
	{
		this.collider.enabled = false; // Para não bater contra si mesmo e causar um bug
		gravidade = 20;
		myTransform = this.transform;
		yield return new WaitForSeconds(1); // Esperei 1 segundo
		this.collider.enabled = true;
	}
	
	public virtual void Update()
	{
		
		if(!stop)
		{
			
		// Código da física
		deltaY -= gravidade * Time.deltaTime;
		// f takes the values -1, 0 and 1, giving rays at x offsets -0.75, 0 and 0.75. Each ray
		// starts 0.7 units above or below the centre, on the side the object is moving toward.
		f = -1;
		
		while(f < 2)
		{
			// After a landing sets deltaY to 0, the remaining rays of this frame are skipped.
			if(deltaY == 0) break;
			ray = new Ray(myTransform.position + (Vector3)new Vector2(f * 0.75f, (Mathf.Sign(deltaY) * (2.8f) / 4)), new Vector2(0, deltaY));
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask))
			if(hit.distance < 1)
			{
				Vector3 landedPosition = myTransform.position;
				landedPosition.y = hit.point.y + 1.7f;
				myTransform.position = landedPosition;
				deltaY = 0;
				
				// Only a stop ends the physics for good. On a "NaoRespawn" surface the object
				// keeps regaining gravity and is snapped back onto the surface every frame.
				if(hit.transform.gameObject.tag != "NaoRespawn") stop = true;
			}
			f++;
		}
		
		Vector3 position = myTransform.position;
		// Movement is applied after the ray checks, so a frame that lands adds no vertical
		// movement.
		position.y += deltaY * Time.deltaTime;
		myTransform.position = position;
		
		}
		
	}
	
	public virtual void OnCollisionEnter(Collision hit)
	{
		
		// The spawned robot is renamed "RoboMontaria" below, and this name check keeps it from
		// triggering another mount.
		if(hit.gameObject.tag == "Player" && hit.gameObject.name != "RoboMontaria")
		{
			if(PlayerController.stop == true) return;
			if(((ChangeCharacter)hit.gameObject.GetComponent(typeof(ChangeCharacter))).cantChange == true) return;
			if(montou == true) return;
			PlayerController.f2 = 0;
			montou = true;
			
			hit.gameObject.SetActive(false);
			
			roboAtual = Instantiate(roboMontaria, this.transform.position, Quaternion.Euler(Vector3.zero)) as GameObject; // Cria o RoboMontaria
			
			// The name is the player's name plus "robo", so a player named Didi enables Didirobo.
			GameObject.Find(hit.gameObject.name + "robo").renderer.enabled = true; // Mostra o personagem atual
			
			if(!GameObject.Find("Afonsorobo").renderer.enabled) Destroy(GameObject.Find("Afonsorobo")); // Destroi o box se for abaixo dos outros
			if(!GameObject.Find("Didirobo").renderer.enabled) Destroy(GameObject.Find("Didirobo"));
			if(!GameObject.Find("Betorobo").renderer.enabled) Destroy(GameObject.Find("Betorobo"));
			
			Vector3 roboPosition = roboAtual.transform.position;
			// z is set to 0 so the new robot sits on the same depth plane as the level.
			roboPosition.z = 0;
			roboAtual.transform.position = roboPosition;
			roboAtual.name = "RoboMontaria";
			
			((RoboMontariaController)roboAtual.GetComponent(typeof(RoboMontariaController))).player = hit.transform.gameObject;
			
			((RoboMontariaKill)roboAtual.GetComponent(typeof(RoboMontariaKill))).health = ((RoboMontariaKill)GetComponent(typeof(RoboMontariaKill))).health;
				((killPlayer)roboAtual.GetComponent(typeof(killPlayer))).health = ((RoboMontariaKill)GetComponent(typeof(RoboMontariaKill))).health;
			
			// The x scale is copied with its sign, so the new robot faces the same way as this
			// one.
			Vector3 roboScale = roboAtual.transform.localScale;
			roboScale.x = this.transform.localScale.x;
			roboAtual.transform.localScale = roboScale;
			
			// This object is destroyed only after all its values have been handed to the new
			// robot.
			Destroy(this.gameObject);
		}
		
	}
	
}
