/*
 * Makes the camera follow the player. FindPlayer runs every 0.3 s from Start and accepts the
 * object tagged Player only when it is on layer 9, copying the facing sign from AimControl.sinal.
 * Update eases x toward a point 0.4 ahead of the player and y toward 2 above it, kept between
 * lowestPos and highestPos.
 */
using UnityEngine;

[System.Serializable]
public class CameraMovement : MonoBehaviour
{

	public Transform player ;
	public float playerPosY ;
	public float sinal ;
	public bool horizontal ;
	public float deltaX ;
	public float deltaY ;
	[System.NonSerialized]
	public static float lowestPos ;
	[System.NonSerialized]
	public static float highestPos ;
	public Ray ray ;
	public RaycastHit hit ;
	public LayerMask collisionMask ;
	public LayerMask specialMask ;

	public virtual void Start () {
		InvokeRepeating( "FindPlayer", 0, 0.3f ) ;
		this.horizontal = true ;
	}

	public virtual void Update () {
		if( this.player != null )
		{
			this.deltaX = -Mathf.Sign( this.transform.position.x - ( this.player.position.x + ( Mathf.Sign( this.sinal ) * 0.4f ) ) ) ;
			this.ray = new Ray(
						this.transform.position,
						new Vector2( this.deltaX, 0 )
					) ;
			// The camera moves on x only while a collisionMask object lies in that direction more
			// than 1 unit away; a closer one named Começo snaps x to 0.5 left of its parent.
			if( Physics.Raycast( this.ray, out this.hit, Mathf.Infinity, this.collisionMask ) )
			{
				if( this.hit.distance > 1 )
					this.transform.position = new Vector3(
								Mathf.Lerp( this.transform.position.x, this.player.position.x + ( Mathf.Sign( this.sinal ) * 0.4f ), 10 * Time.deltaTime ),
								this.transform.position.y,
								this.transform.position.z
							) ;
				else
				{
					if( this.hit.transform.gameObject.name == "Começo" )
						this.transform.position = new Vector3(
									this.hit.transform.parent.transform.position.x - 0.5f,
									this.transform.position.y,
									this.transform.position.z
								) ;
				}
			}
			// Vertical tracking runs whatever the horizontal ray found.
			{
				if( this.player != null )
				{
					this.playerPosY = this.player.position.y + 2 ;
					this.deltaY = this.playerPosY - this.transform.position.y ;
					// Moving up needs the camera below highestPos and moving down needs it above
					// lowestPos; otherwise, or when deltaY is exactly 0, Update returns.
					if( !( this.deltaY > 0 && this.transform.position.y < CameraMovement.highestPos ) )
					{
						if( this.deltaY >= 0 )
							return ;
						else if( !( this.transform.position.y > CameraMovement.lowestPos ) )
							return ;
					}
					this.transform.position = new Vector3(
								this.transform.position.x,
								Mathf.Lerp( this.transform.position.y, this.playerPosY, 10 * Time.deltaTime ),
								this.transform.position.z
							) ;
				}
			}
		}
	}

	public virtual void FindPlayer () {
		if( GameObject.FindGameObjectWithTag( "Player" ) != null )
		{
			this.player = GameObject.FindGameObjectWithTag( "Player" ).transform ;
			// Any other layer clears player, so Update does nothing until a later call finds one.
			if( this.player.gameObject.layer != 9 )
				this.player = null ;
			else
				this.sinal = AimControl.sinal ;
		}
		return ;
	}

}
