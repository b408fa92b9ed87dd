/*
 * When an object on layer 9 enters, enables MoveUntil on MovableSection and FundoTrovoes and turns
 * off its own collider so that this fires only once.
 */
using UnityEngine;

[System.Serializable]
public class CarTrigger : MonoBehaviour
{

	public virtual void OnTriggerEnter ( Collider hit )
	{
		if( hit.gameObject.layer == 9 )
		{
			((MoveUntil)GameObject.Find( "MovableSection" ).GetComponent( typeof( MoveUntil ) )).enabled = true ;
			((MoveUntil)GameObject.Find( "FundoTrovoes" ).GetComponent( typeof( MoveUntil ) )).enabled = true ;
			this.collider.enabled = false ;
		}
		return ;
	}

}
