/*
 * Walks a character in a scripted scene toward the x of the Animation Destiny object, with
 * Animator Speed 10 and Aim 90. It is destroyed on arrival, except Afonso, which stays and sets
 * Speed to 0 after 1.4 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CharacterAnimation : MonoBehaviour
{

	public float speed ;
	[HideInInspector]
	public bool stopspeed ;
	[HideInInspector]
	public float animationDestiny ;

	public virtual IEnumerator Start ()
	{
		((Animator)this.GetComponent( typeof( Animator ) )).SetFloat( "Speed", 10 ) ;
		((Animator)this.GetComponent( typeof( Animator ) )).SetFloat( "Aim", 90 ) ;
		this.animationDestiny = GameObject.Find( "Animation Destiny" ).transform.position.x ;
		yield return new WaitForSeconds( 1.4f ) ;
		if( this.gameObject.name == "Afonso" )
		{
			((Animator)this.GetComponent( typeof( Animator ) )).SetFloat( "Speed", 0 ) ;
			this.stopspeed = true ;
		}
	}

	public virtual void Update ()
	{
		// Until stopspeed is set, Speed is set back to 10 every frame.
		if( !this.stopspeed )
			((Animator)this.GetComponent( typeof( Animator ) )).SetFloat( "Speed", 10 ) ;
		if( !( this.transform.position.x >= this.animationDestiny ) )
		{
			Vector3 position = this.transform.position ;
			// The Lerp aims 4 units past the destination, so the eased approach crosses it in
			// finite time instead of creeping up to it.
			position.x = Mathf.Lerp( position.x, this.animationDestiny + 4, this.speed * Time.deltaTime ) ;
			this.transform.position = position ;
		}
		else if( this.gameObject.name != "Afonso" )
			Object.Destroy( this.gameObject ) ;
		return ;
	}

}
