/*
 * Extends a level as the player moves through it. Each player collision with this object destroys
 * the oldest segment, spawns a new segment prefab further along x, and moves both this object and
 * fimDaFase forward by intervalo.
 */
using UnityEngine;
using System.Collections;

public class geradorFaseMoto : MonoBehaviour
{	
	[HideInInspector]
	public GameObject anterior;
	
	[HideInInspector]
	public GameObject proxima;
	
	public GameObject fimDaFase;
	
	public float intervalo;
	public GameObject prefabFase;
	
	[HideInInspector]
	public float numeroVezes;
	
	IEnumerator OnCollisionEnter(Collision hit)
	{
		if(hit.gameObject.tag == "Player")
		{		
			Destroy(anterior);
		
			anterior = proxima;
			// The new segment goes at intervalo times the number spawned so far; with intervalo 50
			// the first lands at x 0 and the next at x 50.
			proxima = (GameObject)Instantiate(prefabFase, new Vector2(intervalo * numeroVezes, 0), Quaternion.Euler(Vector3.zero));
			
			Debug.Log(intervalo * numeroVezes);
			
			numeroVezes +=1;
			
			Vector3 posicao = transform.position;
			posicao.x +=intervalo;
			transform.position = posicao;
			
			Vector3 posicaoFim = fimDaFase.transform.position;
			posicaoFim.x += intervalo;
			fimDaFase.transform.position = posicaoFim;
			// The collider is off for half a second, so one contact cannot advance the level
			// several times.
			collider.enabled = false;
			
			yield return new WaitForSeconds(0.5f);
			
			collider.enabled = true;
		}
	}
}
