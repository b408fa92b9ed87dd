/*
 * Moves a character sideways along a surface found by a downward ray on specialMask, and hands
 * control back to PlayerController when that surface is lost or Jump is pressed. Setting begin
 * makes Update start BeginFunction. BeginFunction copies the prefab, the mask and the BoxCollider
 * size and center that the later rays and spawns use, then ignores input for 0.3 s. Each frame
 * Update reads input, blocks motion against collisionMask, keeps the character hanging under the
 * surface, handles Fire1, Fire2 and Jump, and finally applies deltaX. Coronhada sets stop, which
 * freezes movement and the special attacks.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CaboMov : MonoBehaviour
{

	/// <summary>
	/// Nothing in this class sets it true; when it is true, the next Update starts BeginFunction,
	/// which clears it so it runs once.
	/// </summary>
	public bool begin ;
	/// <summary>
	/// Size and center of the BoxCollider, copied in BeginFunction; the side rays, the surface ray
	/// and the Afonso spawn point are measured from them.
	/// </summary>
	public Vector3 s ;
	public Vector3 c ;
	public Ray ray ;
	public RaycastHit hit ;
	public LayerMask specialMask ;
	public LayerMask collisionMask ;
	public float f ;
	public Transform myTransform ;
	public Vector3 finalmovement ;
	public float deltaX ;
	/// <summary>
	/// True for 0.3 s after BeginFunction; while it is set, input is not read and deltaX stays at
	/// the 0 that BeginFunction wrote.
	/// </summary>
	public bool delay ;
	/// <summary>
	/// Set by Coronhada for one frame plus 0.2 s; it zeroes deltaX and blocks the held-Fire1 branch
	/// and both special attacks.
	/// </summary>
	public bool stop ;
	public AimControl aimCon ;
	public GameObject especial ;
	public GameObject especialAtual ;
	public bool afonso ;
	public bool didi ;
	/// <summary>
	/// Runs from 0 to 1 while Fire2 is held and is reset after each release.
	/// </summary>
	public float didiCharge ;
	public bool beto ;
	public bool sidePower ;

	public virtual void Start ()
	{
		this.myTransform = this.transform ;
		this.aimCon = (AimControl)this.GetComponent( typeof( AimControl ) ) ;
		// Exactly one of afonso, didi and beto is set; any name other than the two tested counts
		// as beto.
		if( this.gameObject.name == "Afonso" )
			this.afonso = true ;
		else if( this.gameObject.name == "Didi" )
			this.didi = true ;
		else
			this.beto = true ;
		return ;
	}

	public virtual void Update ()
	{
		if( this.begin )
			this.StartCoroutine( this.BeginFunction() ) ;
		// Input in -1..1 becomes a speed of -2..2 units per second.
		if( !this.delay )
			this.deltaX = 2 * Input.GetAxis( "Horizontal" ) ;
		this.f = 0 ;
		// Four rays sweep the leading side of the box at heights 0.01 plus 0, 1, 2 and 3 thirds of
		// s.y; with s.y = 3 they sit at 0.01, 1.01, 2.01 and 3.01. Each ray reaches only this
		// frame's step plus 0.01, so any hit on collisionMask zeroes deltaX before the move at the
		// end of Update.
		while( this.f < 4 )
		{
			this.ray = new Ray(
						this.myTransform.position + (Vector3)new Vector2( ( Mathf.Sign( this.deltaX ) * this.s.x ) / 2, 0.01f + ( ( this.s.y / 3 ) * this.f ) ),
						new Vector2( this.deltaX, 0 )
					) ;
			if( Physics.Raycast( this.ray, out this.hit, Mathf.Abs( ( this.deltaX * Time.deltaTime ) + ( Mathf.Sign( this.deltaX ) * 0.01f ) ), this.collisionMask ) )
				this.deltaX = 0 ;
			this.f += 1 ;
		}
		// A fresh press clears canShoot, and Tiro restores it 0.05 s later.
		if( Input.GetButtonDown( "Fire1" ) )
		{
			AimControl.canShoot = false ;
			this.StartCoroutine( this.Tiro() ) ;
		}
		// While Fire1 is held the character stands still, and every frame starts another Tiro that
		// sets canShoot back to true 0.05 s later.
		if( Input.GetButton( "Fire1" ) && !this.stop )
		{
			this.deltaX = 0 ;
			this.StartCoroutine( this.Tiro() ) ;
		}
		// Starts 0.2 above the height position.y + s.y and looks 3 units down on specialMask.
		this.ray = new Ray(
					this.myTransform.position + (Vector3)new Vector2( 0, this.s.y + 0.2f ),
					new Vector2( 0, -1 )
				) ;
		if( Physics.Raycast( this.ray, out this.hit, 3, this.specialMask ) )
		{
			// A hit more than 0.2 away lies below position.y + s.y, so the character is lowered
			// until it is back within 0.2; Lerp toward y - 1 with t = 10 * deltaTime drops 0.2
			// units in a 0.02 s frame.
			if( this.hit.distance > 0.2f )
				this.myTransform.position = new Vector3(
							this.myTransform.position.x,
							Mathf.Lerp( this.myTransform.position.y, this.myTransform.position.y - 1, 10 * Time.deltaTime ),
							this.myTransform.position.z
						) ;
		}
		else
		{
			((PlayerController)this.GetComponent( typeof( PlayerController ) )).deltaY = 0 ;
			// End does not leave Update, so the rest of this frame still runs, including the final
			// move.
			this.End() ;
		}
		if( Input.GetButtonDown( "Jump" ) )
		{
			// Jump with the stick held down drops off with zero vertical speed; otherwise
			// PlayerController takes over with deltaY 13.
			if( Input.GetAxisRaw( "Vertical" ) < 0 )
			{
				((PlayerController)this.GetComponent( typeof( PlayerController ) )).deltaY = 0 ;
				this.End() ;
			}
			else
			{
				((PlayerController)this.GetComponent( typeof( PlayerController ) )).deltaY = 13 ;
				this.End() ;
			}
		}
		if( this.afonso && Input.GetButtonDown( "Fire2" ) && !this.stop )
		{
			AimControl.canShoot = false ;
			this.StartCoroutine( this.Coronhada() ) ;
			// The spawn sits 1.1 toward the facing side of the collider center and 0.3 above it;
			// the rotation is given as raw quaternion components, not Euler angles.
			this.especialAtual = (GameObject)Object.Instantiate( this.especial, ( this.myTransform.position + this.c ) + (Vector3)new Vector2( Mathf.Sign( this.myTransform.forward.x ) * 1.1f, 0.3f ), new Quaternion( 0, 90, 0, 0 ) ) ;
			Vector3 scale = this.especialAtual.transform.localScale ;
			// Multiplying scale.x by the sign of forward.x mirrors the object so it faces the same
			// way as the character.
			scale.x = Mathf.Sign( this.myTransform.forward.x ) * scale.x ;
			this.especialAtual.transform.localScale = scale ;
			if( this.sidePower )
				this.especialAtual.rigidbody.AddForce( this.myTransform.forward * 1500 ) ;
		}
		else if( this.didi && !this.stop )
		{
			if( Input.GetButton( "Fire2" ) )
			{
				// Charge grows by 2 per second and is capped at 1, so a full charge takes 0.5 s.
				this.didiCharge += 2 * Time.deltaTime ;
				this.didiCharge = Mathf.Clamp( this.didiCharge, 0, 1 ) ;
			}
			if( Input.GetButtonUp( "Fire2" ) )
			{
				AimControl.canShoot = false ;
				this.StartCoroutine( this.Coronhada() ) ;
				this.especialAtual = (GameObject)Object.Instantiate( this.especial, this.myTransform.position + (Vector3)new Vector2( 0, 2 ), this.myTransform.rotation ) ;
				Vector3 position = this.especialAtual.transform.position ;
				position.z = 0 ;
				this.especialAtual.transform.position = position ;
				// Force grows with charge: at 0 it is 200 forward and 100 up, at full charge 700
				// forward and 700 up.
				this.especialAtual.rigidbody.AddForce( this.myTransform.forward * ( 200 + ( this.didiCharge * 500 ) ) ) ;
				this.especialAtual.rigidbody.AddForce( this.myTransform.up * ( 100 + ( this.didiCharge * 600 ) ) ) ;
				if( this.sidePower )
				{
					// With sidePower a second object is thrown on a steeper path: 200 forward and
					// 200 up at no charge, 500 and 800 at full charge.
					this.especialAtual = (GameObject)Object.Instantiate( this.especial, this.myTransform.position + (Vector3)new Vector2( 0, 2 ), this.myTransform.rotation ) ;
					position = this.especialAtual.transform.position ;
					position.z = 0 ;
					this.especialAtual.transform.position = position ;
					this.especialAtual.rigidbody.AddForce( this.myTransform.forward * ( 200 + ( this.didiCharge * 300 ) ) ) ;
					this.especialAtual.rigidbody.AddForce( this.myTransform.up * ( 200 + ( this.didiCharge * 600 ) ) ) ;
				}
				this.didiCharge = 0 ;
			}
		}
		if( this.stop )
			this.deltaX = 0 ;
		// Only x is written here; y and z of finalmovement keep the values they already hold.
		this.finalmovement.x = this.deltaX ;
		this.transform.position = this.transform.position + finalmovement * Time.deltaTime ;
	}

	public virtual IEnumerator BeginFunction ()
	{
		if( this.beto )
		{
			PlayerController.charge = 0 ;
			((PlayerController)this.GetComponent( typeof( PlayerController ) )).especial.audio.volume = 0 ;
		}
		// This runs for every character, so the Fire2 spawns use the PlayerController prefab.
		this.especial = ((PlayerController)this.GetComponent( typeof( PlayerController ) )).especial ;
		this.specialMask = ((PlayerController)this.GetComponent( typeof( PlayerController ) )).specialMask ;
		this.deltaX = 0 ;
		this.s = ((BoxCollider)this.GetComponent( typeof( BoxCollider ) )).size ;
		this.c = ((BoxCollider)this.GetComponent( typeof( BoxCollider ) )).center ;
		this.begin = false ;
		this.delay = true ;
		yield return new WaitForSeconds( 0.3f ) ;
		this.delay = false ;
	}

	/// <summary>
	/// Clears the shooting lock and swaps this component for PlayerController; deltaX and
	/// didiCharge are left as they are.
	/// </summary>
	public virtual void End ()
	{
		AimControl.canShoot = true ;
		((CaboMov)this.GetComponent( typeof( CaboMov ) )).enabled = false ;
		((PlayerController)this.GetComponent( typeof( PlayerController ) )).enabled = true ;
		return ;
	}

	public virtual IEnumerator Tiro ()
	{
		yield return new WaitForSeconds( 0.05f ) ;
		AimControl.canShoot = true ;
	}

	public virtual IEnumerator Coronhada ()
	{
		// stop stays true for one frame plus 0.2 s, and canShoot comes back only at the end.
		this.stop = true ;
		yield return null ;
		yield return new WaitForSeconds( 0.2f ) ;
		this.stop = false ;
		AimControl.canShoot = true ;
	}

}
