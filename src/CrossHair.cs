/*
 * Moves this object to 300 units ahead of or behind the tagged player on x, following the raw
 * horizontal input, while FindPlayer refreshes the player reference every 0.3 seconds, starting
 * 0.3 seconds after Start.
 */
using UnityEngine;

[System.Serializable]

public class CrossHair : MonoBehaviour 
{

	public Transform myTransform;
	public Transform player;

	virtual public void Start () 
	{
		myTransform=transform;
		InvokeRepeating("FindPlayer",0.3f,0.3f);
	}
	
	virtual public void Update () 
	{
		if(player!=null){ //funciona apenas se houver player
		
			// With no horizontal input neither branch runs, so the object keeps its last side.
			if (Input.GetAxisRaw("Horizontal")==1)
			{			//vai para a frente do player
				Vector3 position = transform.position;
				position.x = player.position.x+300;
				transform.position = position;
			}
			
			
			if (Input.GetAxisRaw("Horizontal")==-1) 
			{
				Vector3 position = transform.position;	//vai para traz do player
				position.x = player.position.x-300;
				transform.position = position;
			}
		
		}
		
	}

	virtual public void FindPlayer()
	{
		if (GameObject.FindWithTag("Player")!=null)
			player = GameObject.FindWithTag("Player").transform;
		else
			player=null;
	}

}
