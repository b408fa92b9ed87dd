/*
 * Turns the fire key into bullets for whichever of three characters this object is. Start works
 * out the character from the object name, reads the upgrade flag from CharacterStats and finds the
 * muzzle object. LateUpdate then reads facing from the z scale into the static sinal and wall
 * proximity from PlayerController. Afonso fires a stream, Didi a spread, and Beto charges while
 * the key is held and releases one scaled shot. Each shot starts the Delay coroutine, whose delay
 * flag blocks further shots, while the static canShoot lets other scripts switch firing off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AimControl : MonoBehaviour
{
	//tempos e variáveis de delay
    public  float tempoEntreTiros;
    [HideInInspector]
	public  float tempoAtual;
    
	//bala e ponto de referência
	public  GameObject balaComum;
	public  GameObject balaSecundaria;
	public  GameObject balaUpgrade;
    [HideInInspector]
    public  float inclinacao;
	[HideInInspector]
	public  GameObject balaAtual;
	[HideInInspector]
	public  Transform pontaDaArma;
	[HideInInspector]
	public  Transform myTransform;   
	[HideInInspector]
	public  PlayerController playerController; 
    [HideInInspector]
    public  bool delay;
	//Usado em outros arquivos para determinar se o personagem pode disparar
	[System.NonSerialized]
	[HideInInspector]
	public static bool canShoot;
	
	//determina se está perto de uma parede
	[HideInInspector]
	public  bool nearWall;
	
	//determina se está virado pra qual direção
	[System.NonSerialized]
	[HideInInspector]
	public static float sinal;
	[HideInInspector]
	public  float f;
	//Determina quem é o personagem
	[HideInInspector]
	public  bool afonso;
	[HideInInspector]
	public  bool didi;
	[HideInInspector]
	public  bool beto;
	[HideInInspector]
	public  float betoCharge;
	[HideInInspector]
	public  bool powerup;
	
	//poeira ao morrer
	[HideInInspector]
	public  GameObject oneSmoke;
	
	//raio que sai de um determinado ponto
	[HideInInspector]
	public  Ray ray;
	[HideInInspector]
	public  RaycastHit hit;
	[HideInInspector]  
	public LayerMask collisionMask;
	
    /// <summary>
    /// Reapplies the shared facing sign to the z scale when the object is enabled; a sign of zero,
    /// as Start sets it, leaves the scale alone.
    /// </summary>
    public void OnEnable()
	{
		myTransform = transform;
		
		//pegar o lado que o personagem está virado
		if(sinal != 0)
		myTransform.localScale = new Vector3(myTransform.localScale.x, myTransform.localScale.y, sinal);
	}
	
	
	/// <summary>
	/// Builds the references LateUpdate depends on. The muzzle is looked up as "Arma" plus the
	/// object name, e.g. "ArmaDidi", and any name other than Afonso or Didi is treated as Beto.
	/// </summary>
	public IEnumerator Start()
	{
		//setando o lado do personagem
		sinal = 0;
		
		//determina se pode ou não poderosa dependendo do personagem
		if(gameObject.name == "Afonso" && CharacterStats.afonsoArmaUp)
		powerup = true;
		
		if(gameObject.name == "Didi" && CharacterStats.didiArmaUp)
		powerup = true;
		
		if(gameObject.name == "Beto" && CharacterStats.betoArmaUp)
		powerup = true;
		
		//referenciando pontaDaArma
		pontaDaArma = GameObject.Find("Arma"+gameObject.name).transform;
		
		//outras referencias
		myTransform = transform;
		playerController = (PlayerController)GetComponent(typeof(PlayerController));
		
		//grande "bool" para indetificar qual personagem é
		if(gameObject.name == "Afonso")
		afonso = true;
		
		else if(gameObject.name == "Didi")
		didi = true;
		
		else
		beto = true;
		
		// The collision mask is copied from PlayerController only after one frame has passed.
		yield return null;
		
		//attach da layermask
		collisionMask = ((PlayerController)GetComponent(typeof(PlayerController))).collisionMask;
	}
	
	public void LateUpdate()
	{
		// Below half time scale nothing is read or fired, so sinal and nearWall keep their last
		// values.
		if(Time.timeScale < 0.5f)
		return;
		
		//lado para onde o personagem está virado
		sinal = myTransform.localScale.z;
		nearWall = playerController.wallClose;
		
		// Losing the ability to shoot, or dashing, discards any Beto charge, so a charged shot
		// cannot be released afterwards.
		if(!canShoot || playerController.dashing)
		{
			betoCharge = 0;
			return;
		}
		
		if(afonso) //quando o personagem está na forma do Afonso
		{
			// Fires while the key is held, at most once per delay period, only at normal time
			// scale and away from walls.
			if(Input.GetKey(Controles.atirar) && !delay && canShoot && Time.timeScale == 1 && !nearWall)
			{
				if(powerup)
				{
					// Runs for f = -1 and f = 0, giving two bullets; Mathf.Sign(0) is 1, so the
					// first gets a vertical offset of -0.425 to -0.175 and the second 0.175 to
					// 0.425, both rotated by the muzzle.
					for(f = -1; f < 1; f++)
					{
						balaAtual = (GameObject)Instantiate(balaComum, pontaDaArma.position + pontaDaArma.rotation * (Vector3)new Vector2(0, Mathf.Sign(f) * 0.3f - 0.125f + Random.value / 4), Quaternion.Euler(Vector3.zero));
						
						// Sets z to 0 so each bullet sits at depth 0 whatever the muzzle's depth.
						Vector3 posBala = balaAtual.transform.position;
						posBala.z = 0;
						balaAtual.transform.position = posBala;
						
						if(PlayerController.ducking)
						{
							Vector3 posAbaixado = balaAtual.transform.position;
							// Ducking lowers the shot against the gravity sign, so with negative
							// gravity it moves up instead.
							posAbaixado.y = posAbaixado.y - Mathf.Sign(PlayerController.gravidade) * 0.2f;
							balaAtual.transform.position = posAbaixado;
						}
						
						// Horizontal force is sinal times 600 to 700, so bullets travel the way
						// the character faces.
						balaAtual.rigidbody.AddForce((Vector3)(new Vector2(sinal, 0) * (600 + Random.value * 100)));
						((Bala)balaAtual.GetComponent(typeof(Bala))).poder = 0.4f;
						
						//somente uma das balas faz som
						if(f == -1)
						{
							balaAtual.audio.enabled = false;
							balaAtual.audio.volume = 0;
						}
					}
				}
				else
				{
					// Without the upgrade one bullet is made, with a random vertical offset of
					// -0.25 to 0.25 that is not rotated with the muzzle.
					balaAtual = (GameObject)Instantiate(balaComum, pontaDaArma.position + (Vector3)new Vector2(0, -0.25f + Random.value / 2), Quaternion.Euler(Vector3.zero));
					
					Vector3 posBala = balaAtual.transform.position;
					posBala.z = 0;
					balaAtual.transform.position = posBala;
					
					if(PlayerController.ducking)
					{
						Vector3 posAbaixado = balaAtual.transform.position;
						posAbaixado.y = posAbaixado.y - Mathf.Sign(PlayerController.gravidade) * 0.3f;
						balaAtual.transform.position = posAbaixado;
					}
					
					balaAtual.rigidbody.AddForce((Vector3)(new Vector2(sinal, 0) * 650f));
				}
				StartCoroutine(Delay());
			}
			
			// Releasing the key during the delay sets tempoAtual to 0.05, which shortens the Delay
			// waits still to come.
			if(Input.GetKeyUp(Controles.atirar) && canShoot && delay)
			tempoAtual = 0.05f;
		}
		
		if(didi) //quando o personagem está na forma do Didi
		{
			if(Input.GetKey(Controles.atirar) && !delay && canShoot && Time.timeScale == 1 && !nearWall)
			{
				// f = -1, 0, 1 gives three bullets whose force is (sinal, f/2) times 650, i.e.
				// vertical components of -325, 0 and 325.
				for(f = -1; f < 2; f++)
				{
					balaAtual = (GameObject)Instantiate(balaComum, pontaDaArma.position + (Vector3)new Vector2(0, 0), pontaDaArma.rotation);
					
					Vector3 posBala = balaAtual.transform.position;
					posBala.z = 0;
					balaAtual.transform.position = posBala;
					
					balaAtual.rigidbody.AddForce((Vector3)((new Vector2(sinal, 0) + f * (new Vector2(0, 1) / 2)) * 650f));
					
					if(powerup)
					{
						// Upgraded bullets are 1.5 times larger and carry poder 0.6.
						balaAtual.transform.localScale = balaAtual.transform.localScale * 1.5f;
						((Bala)balaAtual.GetComponent(typeof(Bala))).poder = 0.6f;
					}
					
					if(PlayerController.ducking)
					{
						Vector3 posAbaixado = balaAtual.transform.position;
						posAbaixado.y = posAbaixado.y - Mathf.Sign(PlayerController.gravidade) * 0.3f;
						balaAtual.transform.position = posAbaixado;
					}
				}
				
				// The upgrade adds two more bullets with vertical components of -162.5 and 162.5
				// (Sign(-1) and Sign(0) times 0.25 times 650), making five in total.
				if(powerup)
				{
					for(f = -1; f < 1; f++)
					{
						balaAtual = (GameObject)Instantiate(balaComum, pontaDaArma.position, pontaDaArma.rotation);
						
						Vector3 posBala = balaAtual.transform.position;
						posBala.z = 0;
						balaAtual.transform.position = posBala;
						
						balaAtual.rigidbody.AddForce((Vector3)((new Vector2(sinal, 0) + Mathf.Sign(f) * (new Vector2(0, 1) / 4)) * 650f));
						
						if(powerup)
						{
							balaAtual.transform.localScale = balaAtual.transform.localScale * 1.5f;
							((Bala)balaAtual.GetComponent(typeof(Bala))).poder = 0.6f;
						}
						
						if(PlayerController.ducking)
						{
							Vector3 posAbaixado = balaAtual.transform.position;
							posAbaixado.y = posAbaixado.y - Mathf.Sign(PlayerController.gravidade) * 0.3f;
							balaAtual.transform.position = posAbaixado;
						}
					}
				}
				
				// Only the last bullet created has its audio explicitly enabled.
				balaAtual.audio.enabled = true;
				StartCoroutine(Delay());
			}
			
			if(Input.GetKeyUp(Controles.atirar) && canShoot && delay)
			tempoAtual = 0.1f;
		}
		
		// Both charging and release are skipped during the delay, near a wall, or when shooting is
		// off.
		if(beto && !delay && canShoot && !nearWall) //quando o personagem está na forma do Beto
		{
			//carregando o tiro
			if(Input.GetKey(Controles.atirar))
			{
				// Charge fills at 0.8 per second, full after 1.25 s, or at 1.5 per second with the
				// upgrade, full after about 0.67 s; the clamp keeps it between 0 and 1.
				if(powerup)
				betoCharge += 1.5f * Time.deltaTime;
				else
				betoCharge += 0.8f * Time.deltaTime;
				
				betoCharge = Mathf.Clamp(betoCharge, 0, 1);
			}
			
			//soltando o tiro
			if(Input.GetKeyUp(Controles.atirar))
			{
				balaAtual = (GameObject)Instantiate(balaComum, pontaDaArma.position, pontaDaArma.rotation);
				
				Vector3 posBala = balaAtual.transform.position;
				posBala.z = 0;
				balaAtual.transform.position = posBala;
				
				((Move)balaAtual.GetComponent(typeof(Move))).movement = (Vector3)(new Vector2(sinal * 9, 0) + new Vector2(sinal * 6 * betoCharge, 0));
				// Speed is sinal times 9 plus 6 per unit of charge, so 9 uncharged and 15 fully
				// charged; size scales from 0.5 to 1.5 times the prefab's.
				balaAtual.transform.localScale = balaAtual.transform.localScale * (betoCharge + 0.5f);
				
				Bala bala = (Bala)balaAtual.GetComponent(typeof(Bala));
				// Damage scales with charge but never drops below 1; e.g. a prefab poder of 4 at
				// charge 0.1 gives 0.4, which is raised to 1.
				bala.poder = bala.poder * betoCharge;
				if(bala.poder < 1)
				bala.poder = 1;
				
				// Only an exactly full charge with the upgrade adds another 1.5 times scale, up to
				// 2.25 overall.
				if(betoCharge == 1 && powerup)
				balaAtual.transform.localScale = balaAtual.transform.localScale * 1.5f;
				
				// Charge resets after each release, and the shot's pitch varies between 0.9 and
				// 1.025.
				betoCharge = 0;
				balaAtual.audio.pitch = 0.9f + Random.value / 8;
				StartCoroutine(Delay());
			}
		}
	}
	
	//tempo de espera entre os tiros
	public IEnumerator Delay()
	{
		// Each third of the wait is computed from tempoAtual when it is reached, so a mid-delay
		// change takes effect at the next part; e.g. with tempoEntreTiros 0.3 and a release during
		// the first part, the wait is 0.1 plus about 0.017 twice.
		tempoAtual = tempoEntreTiros;
		delay = true;
		yield return new WaitForSeconds(tempoAtual / 3);
		yield return new WaitForSeconds(tempoAtual / 3);
		yield return new WaitForSeconds(tempoAtual / 3);
		// Clearing delay lets the next LateUpdate fire again.
		delay = false;
	}
}
