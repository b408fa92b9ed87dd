/*
 * A boss AI that runs a chain of coroutines. NextAttack faces the player, waits, and then starts a
 * dash, a shot or a jump, and each attack restarts NextAttack when it ends. Update moves the body
 * only while moving is true. It applies gravity, lands on floors, bounces off ceilings, turns back
 * at walls and at KillBox ledges, and then applies deltaX and deltaY. The attacks and Update share
 * moving, jumping, deltaX and deltaY, and Jump waits until Update clears jumping on landing. The
 * corpo local y drops to -0.5 as a wind-up pose and returns to -0.1 afterwards.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
// Classe e script do Mecha do Robot Joe
public class RobotJoeMecha : MonoBehaviour
{
	
	// variáveis comuns de física
	public LayerMask collisionMask;
	[HideInInspector] public Ray ray;
	[HideInInspector] public RaycastHit hit;
	[HideInInspector] public bool jumping;
	[HideInInspector] public float deltaY, deltaX;
	[HideInInspector] public bool moving;
	[HideInInspector] public Transform myTransform;
	
	// variáveis para os ataques
	public GameObject corpo;
	public bool cantJump;
	public GameObject arma;
	public GameObject bala;
	[HideInInspector] public GameObject balaAtual;
	[HideInInspector] public int f;
	[HideInInspector] public Vector3 finalmovement;
	public int randNum;
	
	// aqui realmente começa o script daí
	
	public virtual void OnEnable()
	{
		myTransform = this.transform;
		
		// OnEnable starts the attack chain, so each enable begins one new loop.
		StartCoroutine(NextAttack());
	}
	
	public virtual void Update()
	{
		
		// lá vem assunto de física de novo, magic baby
		if(moving)
		{
		
			// Código da física
			deltaY -= 30 * Time.deltaTime;
			// The ray x offsets are 0.2 - 0.75 + 0.75f, that is -1.3, -0.55 and 0.2. The ray
			// starts 0.5 units toward the direction of motion from a base 0.6 below the centre.
			f = -1;
		
			while(f < 2)
			{
				if(deltaY == 0) break;
				ray = new Ray(myTransform.position + (Vector3)new Vector2(0.2f, -0.6f) + (Vector3)new Vector2(-0.75f + 0.75f * f, (Mathf.Sign(deltaY) * 2 / 4)), new Vector2(0, deltaY));
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask))
				{
					// A landing counts only while falling and when the hit is less than 1.8 below
					// the centre. The body is then placed 1.7 above the hit point.
					if(deltaY < 0)
					if(myTransform.position.y - hit.point.y < 1.8f)
					{
						Vector3 position = myTransform.position;
						position.y = hit.point.y + 1.7f;
						myTransform.position = position;
											
						// Landing ends a jump, which zeroes the horizontal speed and lets the
						// waiting Jump coroutine continue.
						if(jumping)
						{
							deltaX = 0;
							jumping = false;
						}							
						
						deltaY = 0;
					}
					// A ceiling less than 0.5 away while rising turns the motion into a fall at
					// -0.5.
					if(deltaY > 0) if(hit.distance < 0.5f) deltaY = -0.5f;
				}
				
				f++;
			}
			
			f = -1;
			
			while(f < 2)
			{
				if(deltaX == 0) break;
				// The horizontal rays start at heights of about -1.47, -0.6 and 0.27 relative to
				// the centre and point along deltaX.
				ray = new Ray(myTransform.position + (Vector3)new Vector2(0.2f, -0.6f) + (Vector3)new Vector2(0, 0.8695652f * f), new Vector2(deltaX, 0));
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask))
				if(hit.distance < 1)
				{
					// A wall closer than one unit reverses the speed and mirrors the sprite so it
					// keeps facing its motion.
					deltaX = -deltaX;
					
					Vector3 scale = this.transform.localScale;
					scale.x = -scale.x;
					this.transform.localScale = scale;
				}
				f++;
			}
			
			// Pra impedir de cair
			ray = new Ray(myTransform.position + (Vector3)new Vector2(Mathf.Sign(myTransform.localScale.x), -1), new Vector2(0, -1));
			// A ray starting one unit ahead on the facing side and one unit down checks what lies
			// below. If that is the object named KillBox, the body turns back instead of walking
			// off the ledge.
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask))
			if(hit.transform.gameObject.name == "KillBox")
			{
			deltaX = -deltaX;
			
			Vector3 scale = this.transform.localScale;
			scale.x = -scale.x;
			this.transform.localScale = scale;
			}
			
			finalmovement.y = deltaY;
			finalmovement.x = deltaX;
			myTransform.position += finalmovement * Time.deltaTime;
			
		}
		
	}
	
	// Função para escolher o ataque inicial da IA
	public virtual IEnumerator NextAttack()
	{
		
		LookPlayer();
		Vector3 corpoPosition = corpo.transform.localPosition;
		corpoPosition.y = -0.1f;
		corpo.transform.localPosition = corpoPosition;
		yield return new WaitForSeconds(0.4f);
		
		// The integer Range excludes 4, so the result is 0 to 3. Values 2 and 3 both mean a jump,
		// which gives it half the chance. With cantJump set, a jump is replaced by another 0.4 s
		// wait and a new draw.
		randNum = UnityEngine.Random.Range(0, 4);
		
		if(randNum == 0) StartCoroutine(Dash());
		if(randNum == 1) StartCoroutine(Fire());
		if(randNum > 1) 
		{
			if(cantJump) StartCoroutine(NextAttack());
			else StartCoroutine(Jump());
		}
		
	}
	
	public virtual IEnumerator Fire()
	{
		
			Vector3 corpoPosition = corpo.transform.localPosition;
			corpoPosition.y = -0.5f;
			corpo.transform.localPosition = corpoPosition;
		yield return new WaitForSeconds(0.5f);
	
			// There are two shots, spaced 1.3 s apart. The bullet speed is 8 times scale.x, so its
			// sign follows the facing.
			balaAtual = Instantiate(bala, arma.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
			((Move)balaAtual.GetComponent(typeof(Move))).movement.x = this.transform.localScale.x * 8;
		yield return new WaitForSeconds(0.8f);
		
			corpoPosition = corpo.transform.localPosition;
			corpoPosition.y = -0.1f;
			corpo.transform.localPosition = corpoPosition;
		yield return new WaitForSeconds(0.3f);
		
			balaAtual = Instantiate(bala, arma.transform.position, Quaternion.Euler(0, 0, 0)) as GameObject;
			((Move)balaAtual.GetComponent(typeof(Move))).movement.x = this.transform.localScale.x * 8;
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(NextAttack());
	}
	
	public virtual IEnumerator Dash()
	{
		
		LookPlayer();
		
			Vector3 corpoPosition = corpo.transform.localPosition;
			corpoPosition.y = -0.5f;
			corpo.transform.localPosition = corpoPosition;
		yield return new WaitForSeconds(0.7f);
		
		moving = true;
		// The dash speed is 7 times scale.x and lasts one second.
		deltaX = this.transform.localScale.x * 7;
		yield return new WaitForSeconds(1);
		
			corpoPosition = corpo.transform.localPosition;
			corpoPosition.y = -0.1f;
			corpo.transform.localPosition = corpoPosition;
		
		deltaX = 0;
		// While falling faster than 1 unit/s, moving stays true so Update keeps applying gravity
		// until the body lands.
		if(deltaY > -1) moving = false;
		StartCoroutine(NextAttack());
	}
	
	public virtual IEnumerator Jump()
	{
		LookPlayer();
		
			Vector3 corpoPosition = corpo.transform.localPosition;
			corpoPosition.y = -0.5f;
			corpo.transform.localPosition = corpoPosition;
		yield return new WaitForSeconds(0.3f);
			
			corpoPosition = corpo.transform.localPosition;
			corpoPosition.y = -0.1f;
			corpo.transform.localPosition = corpoPosition;
		yield return new WaitForSeconds(0.1f);
		
		moving = true;
		jumping = true;
		deltaX = this.transform.localScale.x * 5;
		// With a gravity of 30, a start speed of 13.5 peaks after 0.45 s, at about 3.04 units
		// high.
		deltaY = 13.5f;
		
		// Wait until the script has stopped the jump
		while(jumping) yield return new WaitForSeconds(0.5f); 
		
		// The jumping flag is polled every 0.5 s, so up to that much time can pass between landing
		// and the next attack.
		deltaX = 0;
		moving = false;
		StartCoroutine(NextAttack());
	}
	
	// Função para o Robot Joe olhar para o jogador!
	public virtual void LookPlayer()
	{
		// Esse if é imprescindivel para evitar erros quando o script tenta olhar pro lugar que o player ta mas ele nao esta mais!
		if(GameObject.FindWithTag("Player") != null)
		{
			// Olhar todos para a esquerda (Todas a faces são viradas a esquerda)
			Vector3 scale = this.transform.localScale;
			// The body first faces left and then flips right if the player is further right, so a
			// positive scale.x always means it faces the player on the right.
			scale.x = -Mathf.Abs(scale.x);
			this.transform.localScale = scale;
			
			if(GameObject.FindWithTag("Player").transform.position.x > this.transform.position.x)
			{
				scale = this.transform.localScale;
				scale.x = Mathf.Abs(scale.x);
				this.transform.localScale = scale;
			}
		}
	}
	
}
