/*
 * Drives one boss hand through a repeating attack and, for a hand whose x scale is zero or less,
 * watches for the boss's death. Start starts Up, which chains to FindPlayer, then Down, then back
 * to Up. Each step only sets destinedPos, velocidade and move, and Update does the sliding. The
 * static morreu flag is shared by every instance, so once it is set each hand's cycle stops at its
 * next check.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IronGiantHand : MonoBehaviour 
{
	
	public GameObject cabeca;
	
	public GameObject olho1;

	public GameObject olho2;

	public GameObject particula1;

	public GameObject particula2;

	public GameObject tentaculo1;

	public GameObject tentaculo2;

	public GameObject corpo;

	public GameObject mao1;

	public GameObject mao2;

	public GameObject dedo1;

	public GameObject dedo2;

	public GameObject eletricCannon1;
	
	public GameObject eletricCannon2;

	/// <summary>
	/// Static so every hand reads the same value. Each hand's Start resets it to false.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public static bool morreu;

	public GameObject luzMao;

	public GameObject colisorDedos;
	
	[HideInInspector]
	public bool move;

	[HideInInspector]
	public Transform myTransform;
	
	[HideInInspector]
	public Vector3 destinedPos;
	
	[HideInInspector]
	public float velocidade;
	
	/// <summary>
	/// Counts FindPlayer's tracking passes, from 0 up to 10.
	/// </summary>
	[HideInInspector]
	public int i;

	[HideInInspector]
	public float originalCameraY;
	
	
	// Use this for initialization
	public virtual IEnumerator Start()
	{
		morreu = false;
		myTransform = transform;
		StartCoroutine(Up());
		
		// Hands with a positive x scale skip to the final yield break. Only a hand with zero or
		// negative scale polls every 0.5 s for both eyes being gone.
		if(transform.localScale.x <= 0)
		{
			while(true)
			{
				yield return new WaitForSeconds(0.5f);
				
				if(olho1 == null && olho2 == null)
				{
					GameObject.Find("BossMusic").audio.Stop();
        			// WaitForSeconds runs on scaled time, so at 0.1 the 0.3 s pause lasts about 3
        			// real seconds.
        			Time.timeScale = 0.1f;
					yield return new WaitForSeconds(0.3f);
					Time.timeScale = 1;

					dedo1.collider.enabled = false;
					dedo2.collider.enabled = false;

					Vector3 dedo1Pos = dedo1.transform.localPosition;
					dedo1Pos.z = -0.1f;
					dedo1.transform.localPosition = dedo1Pos;
					Vector3 dedo2Pos = dedo2.transform.localPosition;
					dedo2Pos.z = -0.1f;
					dedo2.transform.localPosition = dedo2Pos;

					particula1.SetActive(true);
					particula2.SetActive(true);
					
					if(eletricCannon1 != null)
						eletricCannon1.SetActive(false);
					
					if(eletricCannon2 != null)
						eletricCannon2.SetActive(false);
					
					(GetComponent(typeof(SoundCombo)) as SoundCombo).enabled = true;
					
					(transform.parent.gameObject.GetComponent(typeof(Move)) as Move).enabled = true;
					
					if(tentaculo1 != null)
						tentaculo1.animation.Stop();
					
					if(tentaculo2 != null)
						tentaculo2.animation.Stop();
					
					
					(cabeca.GetComponent(typeof(Shake)) as Shake).enabled = false;
					(corpo.GetComponent(typeof(Shake)) as Shake).enabled = false;
					(corpo.GetComponent(typeof(Shake)) as Shake).enabled = false;
					
					// Once set, the Up, FindPlayer and Down coroutines on every hand turn off the
					// light and finger collider and end at their next check.
					morreu = true;
					
					originalCameraY = GameObject.Find("CameraOrto").transform.position.y;
					
					(GameObject.Find("CameraOrto").GetComponent(typeof(Shake)) as Shake).enabled = true;
					
					GameObject.Find("BossBar").SetActive(false);
					
					NewCameraMovement.forceShake = true;

					yield return new WaitForSeconds(16);
					(GameObject.Find("SairFase").GetComponent(typeof(sairFase)) as sairFase).enabled = true;
					// Destroy takes effect at the end of the frame, so the camera reset below
					// still runs. The coroutine ends with the destroyed object.
					Destroy(transform.parent.gameObject);

					(GameObject.Find("CameraOrto").GetComponent(typeof(Shake)) as Shake).enabled = false;
					Vector3 cameraPos = GameObject.Find("CameraOrto").transform.position;
					cameraPos.y = originalCameraY;
					GameObject.Find("CameraOrto").transform.position = cameraPos;

					NewCameraMovement.forceShake = false;
				}
			}
		}
		
		yield break;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(move == true)
			myTransform.localPosition = Vector3.MoveTowards(myTransform.localPosition, destinedPos, velocidade*Time.deltaTime);
		
	}
	
	public virtual IEnumerator Up()
	{
		if(morreu == true)
		{
			luzMao.SetActive(false);
			move = false;
			colisorDedos.collider.enabled = false;
			yield break;
		}
		
		// Rises to local y -2 at 2 units/s. Tracking starts after 2 s whether or not the hand got
		// there.
		destinedPos = new Vector3(transform.localPosition.x, -2, transform.localPosition.z);
		
		velocidade = 2;
		move = true;
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(FindPlayer());
	}
	
	
	public virtual IEnumerator FindPlayer()
	{
		i = 0;
		move = true;
		
		// Ten passes 0.2 s apart give about 2 s of horizontal tracking before the slam.
		while(i < 10)
		{
			
			if(morreu == true)
			{
				luzMao.SetActive(false);
				move = false;
				colisorDedos.collider.enabled = false;
				yield break;			
			}
			
			velocidade = 8;
			move = true;
			
			destinedPos.x = transform.localPosition.x;
			
			if(GameObject.FindWithTag("Player") != null)
			{
				// When the player is above the first child, the hand pulls far out to -50 times
				// its x scale at a slower speed.
				if(GameObject.FindWithTag("Player").transform.position.y > transform.GetChild(0).transform.position.y)
				{
					velocidade = 5;
					destinedPos.x = -50 * transform.localScale.x;
				}
				else if((transform.localScale.x > 0 && GameObject.FindWithTag("Player").transform.position.x < transform.parent.transform.position.x - 1) ||
				        (transform.localScale.x < 0 && GameObject.FindWithTag("Player").transform.position.x > transform.parent.transform.position.x + 1))
				{
					// destinedPos is a local position, so the target is the player's offset from
					// the parent.
					destinedPos.x = GameObject.FindWithTag("Player").transform.position.x - transform.parent.position.x;
				}
				else
				{
					// Otherwise the hand parks at -3 times its x scale.
					destinedPos.x = -3 * transform.localScale.x;
				}
			}

			yield return new WaitForSeconds(0.2f);
			
			i++;
			
		}
		
		move = false;
		
		yield return new WaitForSeconds(0.1f);
		
		// Three 0.1 s flashes of the light come before each slam.
		luzMao.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		luzMao.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		luzMao.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		luzMao.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		luzMao.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		luzMao.SetActive(false);

		
		StartCoroutine(Down());
	}
	
	public virtual IEnumerator Down()
	{
		if(morreu == true)
		{
			luzMao.SetActive(false);
			move = false;
			colisorDedos.collider.enabled = false;
			yield break;
		}
		
		// Slams to local y -5.5 at 12 units/s. The finger collider is live only for the first 0.3
		// s.
		destinedPos = new Vector3(transform.localPosition.x, -5.5f, transform.localPosition.z);
		
		velocidade = 12;
		move = true;
		
		colisorDedos.collider.enabled = true;
		
		yield return new WaitForSeconds(0.3f);
		
		// Only a hand with negative x scale triggers the camera shake.
		if(transform.localScale.x < 0)
			NewCameraMovement.shake = true;
		
		colisorDedos.collider.enabled = false;
		
		yield return new WaitForSeconds(0.3f);
		
		StartCoroutine(Up());
	}
}
