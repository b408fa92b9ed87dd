/*
 * Handles a player projectile. Its first contact with a layer 15 or 16 object stops it, and
 * colidiu keeps it from acting again. After 0.2 s it damages a layer 15 target by poder through
 * EnemyHit, then moves itself to layer 14.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class FogoJogador : MonoBehaviour {
	public float poder;
	
	public bool colidiu;
	
	public IEnumerator OnCollisionEnter(Collision hit) 
	{
		if(hit.gameObject.layer == 15 || hit.gameObject.layer == 16)
		{
			if(!colidiu)
			{
				rigidbody.velocity = Vector2.zero;
				colidiu = true;
				yield return new WaitForSeconds (0.2f);
				
				// The target may be destroyed during the wait, so the collider is checked again
				// before its EnemyHit is used.
				if(hit.collider != null && hit.gameObject.layer == 15)
				{
					((EnemyHit)hit.gameObject.GetComponent(typeof(EnemyHit))).life -= poder;
					((EnemyHit)hit.gameObject.GetComponent(typeof(EnemyHit))).hit = true;
				}
				
				gameObject.layer = 14;
				
				rigidbody.velocity = Vector2.zero;
			}
		}
	}
}
