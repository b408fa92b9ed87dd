/*
 * Switches control between the playable characters. Each character's Start registers it in the
 * static characterArray after a staggered wait and deactivates it; the one named in firstChar also
 * spawns a characterBegin object. Update calls ChangeChar on the swap key or when forceChange is
 * set. ChangeChar takes the next entry in the list, wrapping to the first, swaps the two objects
 * or, if this one has no health, sends it out through a characterOut object. It then carries
 * velocity, facing and flags over to the next character.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ChangeCharacter : MonoBehaviour
{
	[NonSerialized]
	public static List<GameObject> characterArray = new List<GameObject>() ;
	public GameObject characterChange ;
	public GameObject characterOut ;
	public GameObject characterBegin ;
	[HideInInspector]
	public GameObject myCharacterOut ;
	[HideInInspector]
	public bool delay ;
	public GameObject nextChar ;
	public float f ;
	public Transform myTransform ;
	[HideInInspector]
	public GameObject myCharacterBegin ;
	public PlayerController playerCont ;
	public EscadaMov escadaMov ;
	public CaboMov caboMov ;
	[NonSerialized]
	public static List<GameObject> deadCharacterArray = new List<GameObject>() ;
	[NonSerialized]
	public static int startingCharNumber ;
	[NonSerialized]
	public static string firstChar ;
	public bool forceChange ;
	public bool afonso ;
	public bool cantChange ;

	public virtual IEnumerator Start ()
	{
		// Other objects wait one frame, Didi two and Beto three, so the list order, and with it
		// the switch order, puts every other character first, then Didi, then Beto.
		yield return null ;
		if( this.gameObject.name == "Beto" )
		{
			yield return null ;
			yield return null ;
		}
		if( this.gameObject.name == "Didi" )
			yield return null ;
		this.myTransform = this.transform ;
		ChangeCharacter.characterArray.Add( this.gameObject ) ;
		this.playerCont = (PlayerController)this.GetComponent( typeof( PlayerController ) ) ;
		this.escadaMov = (EscadaMov)this.GetComponent( typeof( EscadaMov ) ) ;
		this.caboMov = (CaboMov)this.GetComponent( typeof( CaboMov ) ) ;
		// Every character starts inactive; only firstChar gets a characterBegin, placed 10 units
		// above at z 0 and linked through jogador.
		this.gameObject.SetActive( false ) ;
		if( this.gameObject.name == ChangeCharacter.firstChar )
		{
			this.myCharacterBegin = (GameObject)UnityEngine.Object.Instantiate( this.characterBegin, new Vector3( this.transform.position.x, this.transform.position.y + 10, 0 ), Quaternion.Euler( Vector3.zero ) ) ;
			((CharacterBegin)this.myCharacterBegin.GetComponent( typeof( CharacterBegin ) )).jogador = this.gameObject ;
			((CharacterBegin)this.myCharacterBegin.GetComponent( typeof( CharacterBegin ) )).firstChar = true ;
		}
		// Each registration writes this again, so after the last one it holds the full count.
		ChangeCharacter.startingCharNumber = ChangeCharacter.characterArray.Count ;
	}

	public virtual void Update ()
	{
		// && binds tighter than ||, so forceChange switches even when the key test, cantChange,
		// EscadaMov, timeScale, wallClose or delay would block it.
		if( Input.GetKeyDown( Controles.trocarPersonagem ) && !this.cantChange && !this.escadaMov.enabled && Time.timeScale == 1 && !this.playerCont.wallClose && !this.delay || this.forceChange )
		{
			this.ChangeChar() ;
			this.forceChange = false ;
		}
		return ;
	}

	public virtual void OnEnable ()
	{
		// For 0.2 s after each activation the key is ignored, so a character that was just
		// switched in cannot be switched out again at once.
		this.delay = true ;
		this.StartCoroutine( this.Delay() ) ;
	}

	public virtual IEnumerator Delay ()
	{
		yield return new WaitForSeconds( 0.2f ) ;
		this.delay = false ;
	}

	public virtual void ChangeChar ()
	{
		// A lone character has no one to switch to.
		if( ChangeCharacter.characterArray.Count == 1 )
			return ;
		AimControl.canShoot = false ;
		this.f = 0 ;
		// Finds the entry after this one. With three entries and this at index 1, f = 1 matches
		// and index 2 is chosen; at index 2, f + 2 > 3 wraps to index 0, as it also does if this
		// object is not in the list.
		while( this.f < ChangeCharacter.characterArray.Count )
		{
			if( this.f + 2 > ChangeCharacter.characterArray.Count )
			{
				this.nextChar = ChangeCharacter.characterArray[ 0 ] ;
				break ;
			}
			else if( this.gameObject == ChangeCharacter.characterArray[ (int)this.f ] )
			{
				this.nextChar = ChangeCharacter.characterArray[ (int)( this.f + 1 ) ] ;
				break ;
			}
			this.f += 1 ;
		}
		// A character with no health leaves through a characterOut object with zero health and
		// shield, linked back through jogador; it gets health 7 and a full shield before it is
		// deactivated, and nextChar is not activated in this branch.
		if( !( ((killPlayer)this.GetComponent( typeof( killPlayer ) )).health > 0 ) )
		{
			this.myCharacterOut = (GameObject)UnityEngine.Object.Instantiate( this.characterOut, this.transform.position, Quaternion.Euler( Vector3.zero ) ) ;
			((SpriteRenderer)this.myCharacterOut.GetComponent( typeof( SpriteRenderer ) )).enabled = false ;
			((killPlayer)this.myCharacterOut.GetComponent( typeof( killPlayer ) )).shield = 0 ;
			((killPlayer)this.myCharacterOut.GetComponent( typeof( killPlayer ) )).health = 0 ;
			((CharacterOut)this.myCharacterOut.GetComponent( typeof( CharacterOut ) )).jogador = this.gameObject ;
			((killPlayer)this.GetComponent( typeof( killPlayer ) )).health = 7 ;
			((killPlayer)this.GetComponent( typeof( killPlayer ) )).shield = ((killPlayer)this.GetComponent( typeof( killPlayer ) )).shieldTotal ;
			this.gameObject.SetActive( false ) ;
		}
		else
		{
			// With health left, play characterChange here, move nextChar onto this spot and show
			// its mesh, then swap which object is active.
			UnityEngine.Object.Instantiate( this.characterChange, this.transform.position, Quaternion.Euler( Vector3.zero ) ) ;
			this.nextChar.transform.position = this.transform.position ;
			((killPlayer)this.nextChar.GetComponent( typeof( killPlayer ) )).mesh.renderer.enabled = true ;
			this.gameObject.SetActive( false ) ;
			this.nextChar.SetActive( true ) ;
		}
		// Afonso's jet particles are cleared and stopped and its special sound is silenced before
		// the switch takes effect.
		if( this.afonso )
		{
			this.playerCont.jetParticle.particleSystem.Clear() ;
			this.playerCont.jetParticle.particleSystem.enableEmission = false ;
			this.playerCont.especial.audio.volume = 0 ;
		}
		// The next character takes the current facing through localScale and the current deltaX
		// and deltaY, so motion carries across the switch.
		this.nextChar.transform.localScale = this.transform.localScale ;
		((PlayerController)this.nextChar.GetComponent( typeof( PlayerController ) )).enabled = true ;
		PlayerController.stop = false ;
		((PlayerController)this.nextChar.GetComponent( typeof( PlayerController ) )).deltaY = ((PlayerController)this.GetComponent( typeof( PlayerController ) )).deltaY ;
		((PlayerController)this.nextChar.GetComponent( typeof( PlayerController ) )).deltaX = ((PlayerController)this.GetComponent( typeof( PlayerController ) )).deltaX ;
		((AimControl)this.nextChar.GetComponent( typeof( AimControl ) )).delay = false ;
		((killPlayer)this.nextChar.GetComponent( typeof( killPlayer ) )).invencible = false ;
		AimControl.canShoot = true ;
	}

}
