/*
 * When an object on layer 9 enters, records this object as PlayerSpawn.checkPoint. An
 * evaCheckPoint also switches the PlayerSpawn object from PlayerSpawn to PlayerSpawnEVA and
 * records itself there, and both happen on every entry.
 */
using UnityEngine;

[System.Serializable]
public class CheckPoint : MonoBehaviour
{

	public bool evaCheckPoint ;

	public virtual void OnTriggerEnter ( Collider hit )
	{
		if( hit.gameObject.layer == 9 )
		{
			PlayerSpawn.checkPoint = this.gameObject ;
			if( this.evaCheckPoint )
			{
				((PlayerSpawn)GameObject.Find( "PlayerSpawn" ).GetComponent( typeof( PlayerSpawn ) )).enabled = false ;
				((PlayerSpawnEVA)GameObject.Find( "PlayerSpawn" ).GetComponent( typeof( PlayerSpawnEVA ) )).enabled = true ;
				PlayerSpawnEVA.checkPoint = this.gameObject ;
			}
		}
		return ;
	}

}
