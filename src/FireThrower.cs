/*
 * Makes an enemy bob up and down between posYMin and posYMax and pause to fire bursts of flame
 * toward the player. OnEnable starts Fire, which loops forever. Each pass waits, faces the player
 * and clears moving so Update stops the bob. It then fires nine flames 0.1 s apart and sets moving
 * again half a second later. deltaY keeps the bob direction across each pause.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class FireThrower : MonoBehaviour {
	[HideInInspector]
	public bool moving;
	
	public GameObject fire;
	
	[HideInInspector]
	public GameObject fireAtual;
	
	[HideInInspector]
	public float deltaY;
	public float velocidade;
	
	public float posYMax;
	public float posYMin;
	
	public AudioClip fireSound;
	
	[HideInInspector]
	public float i;
	public void OnEnable() 
	{
		moving = true;
		deltaY = 1;
		StartCoroutine (Fire());
	}

	public IEnumerator Fire() 
	{
		while (true) 
		{
			// Random.value lies in 0 to 1, so the gap between bursts is 1.2 to 2.2 seconds.
			yield return new WaitForSeconds(1.2f + UnityEngine.Random.value);
			LookPlayer();
			
			moving = false;
			
			yield return new WaitForSeconds (0.5f);
			
			for (i=0;i<9;i++)
			{
				// Each flame's Move.movement gets an x of 6 to 8 in the facing direction.
				// LookPlayer leaves localScale.x negative when the player is to the right, so the
				// sign comes out +1 there. The y part is -0.5 to 0.5.
				fireAtual = (GameObject)Instantiate (fire, transform.position, Quaternion.Euler (Vector3.zero));
				
				((Move)fireAtual.GetComponent(typeof(Move))).movement = new Vector3(Mathf.Sign(-transform.localScale.x) * (6 + UnityEngine.Random.value * 2), -0.5f + (UnityEngine.Random.value * 1), 0);
				
				fireAtual.transform.position = new Vector3 (fireAtual.transform.position.x, fireAtual.transform.position.y, -3);
				
				audio.Stop();
				audio.PlayOneShot(fireSound);
				
				yield return new WaitForSeconds (0.1f);
			}
			yield return new WaitForSeconds (0.5f);
			moving = true;
		}
	}

	public void Update() 
	{
		if(moving)
		{
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + (deltaY * velocidade * Time.deltaTime), transform.localPosition.z);
			
			// Flips only while heading outward past a bound, so an overshoot reverses once rather
			// than every frame.
			if((deltaY > 0 && transform.localPosition.y > posYMax) || (deltaY < 0 && transform.localPosition.y < posYMin))
			{
				deltaY = -deltaY;
			}
		}
	}
	
	public void LookPlayer() 
	{
		if(GameObject.FindWithTag("Player") != null)
		{
			transform.localScale = new Vector3 (Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			
			if(!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
			{
				transform.localScale = new Vector3 (-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			}
			// Shifts the body 0.2 units toward the player's side: -0.2 when scale x is 1, +0.2
			// when it is -1.
			transform.localPosition = new Vector3 (-0.2f * transform.localScale.x, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
