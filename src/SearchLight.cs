/*
 * Runs one of three roles chosen by flags: a light that sweeps about z, a cannon that fires bursts
 * at the Player, or a hiding spot. The static pegou and escondido are shared by every instance. A
 * sweeping light sets pegou when it touches the Player. A cannon polls pegou every 0.3 seconds to
 * start a burst. A hiding spot's collisions set and clear escondido, which blocks both catching
 * and firing.
 */
using UnityEngine;
using System.Collections; 

[System.Serializable]
public class SearchLight : MonoBehaviour {
	
	public GameObject exclamationMark;
	public float velocidade;
	public float anguloInicial;
	public bool cannon;
	public GameObject mira;
	public GameObject bala;
	
	[HideInInspector]
	public GameObject balaAtual;
	
	[HideInInspector]
	public int i;
	
	[HideInInspector]
	public bool atirando;

	[System.NonSerialized]
	public static bool pegou;

	[System.NonSerialized]
	public static bool escondido;
	public bool esconderijo;
	
	[HideInInspector]
	public Transform myTransform;
	
	// Use this for initialization
	public System.Collections.IEnumerator  Start (){
		pegou = false;
		escondido = false;
		if (!esconderijo)
		{
			myTransform = transform;
			Vector3 angles = myTransform.eulerAngles;
			angles.z = anguloInicial;
			myTransform.eulerAngles = angles;
		
			while(true)
			{
			
				yield return new WaitForSeconds (0.3f);
				if (cannon)
				{
					if (pegou && !atirando && !escondido)
					{
						atirando = true;
						// atirando is set before the burst starts so that later polls skip while
						// it runs; Atirar clears it at the end.
						StartCoroutine_Auto(Atirar());
				
					}
				}
				else
				{
	
					// The sweep reverses when the angle enters 30–40 degrees while rising, or
					// 320–330 while falling. At velocidade 20 the angle moves 6 degrees between
					// checks, so the turn lands somewhere inside the window.
					if (velocidade > 0)
					if (myTransform.eulerAngles.z > 30)
					if (myTransform.eulerAngles.z < 40)
					velocidade = -velocidade;
					
					if (velocidade < 0)
					if (myTransform.eulerAngles.z < 330)
					if (myTransform.eulerAngles.z > 320)
					velocidade = -velocidade;
				}
			}
		}
	}
	
	// Update is called once per frame
	public void  Update (){
		
		if (!esconderijo && !cannon)
		{
		myTransform.eulerAngles = myTransform.eulerAngles + Vector3.forward * velocidade * Time.deltaTime;
		}
		
	}
	
	public void  OnCollisionExit ( Collision hit  ){
		if (esconderijo && hit.gameObject.tag == "Player")
		{
			if (escondido)
			escondido = false;
		}
	}
	
	public void  OnCollisionStay ( Collision hit  ){
		
		// pegou blocks a second catch until Pegar clears it.
		if (!esconderijo && hit.gameObject.tag == "Player" && !pegou && !escondido)
		{
			pegou = true;
			
			StartCoroutine_Auto(Pegar());
		}
	}
	
	public void  OnCollisionEnter ( Collision hit  ){
		
		if(esconderijo && hit.gameObject.tag == "Player" && !escondido)
		escondido = true;
	}
	
	/// <summary>
	/// The 0.1 second wait lets an escondido set in that gap cancel the mark. pegou then stays true
	/// about 2 more seconds, which gives cannons time to see it.
	/// </summary>
	public System.Collections.IEnumerator  Pegar (){
		yield return new WaitForSeconds (0.1f);
		if (!escondido)
		{
			Instantiate(exclamationMark, transform.position, Quaternion.Euler(Vector3.zero));
			yield return new WaitForSeconds (2);
		}
		pegou = false;
	}
	
	public System.Collections.IEnumerator  Atirar (){
		
		i = 0;
		renderer.enabled = true;
		(GetComponent(typeof(AnimatedTiles)) as AnimatedTiles).enabled = true;
		// Fires up to 13 shots 0.1 seconds apart while the first child is on screen; a tick with
		// no Player found neither fires nor counts.
		while ((i < 13) && (transform.GetChild(0).gameObject.renderer.isVisible))
		{
			yield return new WaitForSeconds (0.1f);
			if (GameObject.FindWithTag("Player") != null)
			{
				balaAtual = Instantiate(bala, transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
			
				mira.transform.LookAt(GameObject.FindWithTag("Player").transform.position);
			
				balaAtual.rigidbody.AddForce( mira.transform.forward * 1100);
			
				++i;
			}
		}
		renderer.enabled = false;
		(GetComponent(typeof(AnimatedTiles)) as AnimatedTiles).enabled = false;
		atirando = false;
	}
}
