using UnityEngine;
using System.Collections;

public class LavaSobe : MonoBehaviour
{
	public float maxLocalY;//ponto max q a lava pode subir
	public float velocidade;//velocidade da lava
	public void OnEnable()//se ativar o script, roda:
	{
		StartCoroutine(Check());//check q vai testar se o player ta morto ou vivo ou andando ou dançando
	}
	/// <summary>
	/// Rises each frame by velocidade per second, and stops for good once local y passes maxLocalY,
	/// since velocidade becomes 0 and Abs keeps it 0.
	/// </summary>
	public void Update () 
	{
		Vector3 posicao = transform.position;
		posicao.y += velocidade * Time.deltaTime;
		transform.position = posicao;//faz a lava subir
		if(transform.localPosition.y > maxLocalY)//se a lava atingiu o meio da fase
			velocidade = 0;//pares da lava
	}
	
	[HideInInspector]
	public bool playerHit;//se o player fora atingido
	//------------------------------------------------------------------------
	public IEnumerator OnCollisionEnter(Collision hit)//bem....
	{
		if(hit.gameObject.tag == "Player")
		{
			playerHit = true;//ele foi atingido
			velocidade = - Mathf.Abs(velocidade);//o detecta o contato com player
			yield return new WaitForSeconds(3);
			velocidade = Mathf.Abs(velocidade);
			collider.enabled = true;
			playerHit = false;
		}
	}
	
	public IEnumerator Check()
	{
		while(true)//infinito
		{
			yield return new WaitForSeconds(0.4f);//espera um tiquinho
			// Every 0.4 s forces upward movement unless the player was just hit; if no Player is
			// tagged in the scene, sinks for 3 s.
			if(playerHit == false)//se o player não foi atingido
			{
				velocidade = Mathf.Abs(velocidade);
				yield return new WaitForSeconds(0.4f);//espera mais um pouco
				if(GameObject.FindWithTag("Player") == null)//se nao tiver o player na fase
				{
					velocidade = -Mathf.Abs(velocidade);//volta pra baixo
					yield return new WaitForSeconds(3);//espera 3 segundos;
				}
			}
		}
	}		
}
