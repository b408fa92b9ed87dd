/*
 * Moves the object along x at velocity units per second while it is visible, plays its audio when
 * it appears, and destroys it when it leaves view, but only after it has been seen.
 */
using UnityEngine;

[System.Serializable]
public class Carros : MonoBehaviour
{

	public float velocity ;
	[HideInInspector]
	public bool movement ;

	public virtual void Update ()
	{
		if( this.renderer.isVisible )
		{
			Vector3 position = this.transform.position ;
			position.x += this.velocity * Time.deltaTime ;
			this.transform.position = position ;
		}
		return ;
	}

	public virtual void OnBecameVisible ()
	{
		this.movement = true ;
		this.audio.Play() ;
		return ;
	}

	public virtual void OnBecameInvisible ()
	{
		if( this.movement )
			Object.Destroy( this.gameObject ) ;
		return ;
	}

}
