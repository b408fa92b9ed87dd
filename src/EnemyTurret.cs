using UnityEngine;


//=====Turret apenas vira para atirar no player=====//
[System.Serializable]
public class EnemyTurret : MonoBehaviour 
{
	
	public Vector3 position;
	

	 
	virtual public void Start () 
	{
		InvokeRepeating("Look",.3f,.3f);
	}
	
	virtual public void Look()
	{
		// A Player-tagged object must exist, or this throws on every call. The point is raised 0.5
		// so the turret aims at the body rather than the feet.
		position=GameObject.FindGameObjectWithTag("Player").transform.position;
		position.y+=0.5f; //visão geral do player
		transform.LookAt(position);
	}

}
