/*
 * Holds game progress in static fields that every instance shares, and persists them in
 * PlayerPrefs. OnEnable restores any null array or string to its default, then runs Load or Save
 * once when the matching flag is set and clears the flag. Save packs upgrades and character flags
 * into the fixed-length charPassword and writes it under named keys together with the other
 * values; Load reads the same keys back and unpacks the string.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CharacterStats : MonoBehaviour
{

	public bool loadGame ;
	public bool saveGame ;
	[NonSerialized]
	public static bool passouPrimeiraFase ;
	[NonSerialized]
	public static string tipoItems = "VidaRefillHUD" ;
	[NonSerialized]
	public static float umHomem ;
	[NonSerialized]
	public static float liberouModoExtra ;
	[NonSerialized]
	public static float encontrouChave ;
	[NonSerialized]
	public static float liberouFaseFinal ;
	[NonSerialized]
	public static float tiro ;
	[NonSerialized]
	public static float coolDown = 3 ;
	[NonSerialized]
	public static float botasFerro ;
	[NonSerialized]
	public static float defesa ;
	[NonSerialized]
	public static int lifes = 2 ;
	[NonSerialized]
	public static int numeroItems ;
	public bool loseLifeScreen ;
	[NonSerialized]
	public static int[] upgradesColetados ;
	/// <summary>
	/// Kept as the single digit at index 22 of charPassword.
	/// </summary>
	[NonSerialized]
	public static int firstNumber ;
	[NonSerialized]
	public static int dinheiro ;
	[NonSerialized]
	public static bool foundDidi ;
	[NonSerialized]
	public static bool foundBeto ;
	[NonSerialized]
	public static bool foundAfonso ;
	/// <summary>
	/// The three shields are saved only as full or not: Load turns each flag back into 3 or 0, so a
	/// shield of 1 or 2 returns as 0.
	/// </summary>
	[NonSerialized]
	public static int betoShield ;
	[NonSerialized]
	public static int didiShield ;
	[NonSerialized]
	public static int afonsoShield ;
	[NonSerialized]
	public static bool afonsoArmaUp ;
	[NonSerialized]
	public static bool didiArmaUp ;
	[NonSerialized]
	public static bool betoArmaUp ;
	[NonSerialized]
	public static bool municaoUp ;
	[NonSerialized]
	public static bool puloDuplo ;
	[NonSerialized]
	public static float municaoValor = 2.5f ;
	[NonSerialized]
	public static string bossPassword = "00000000" ;
	/// <summary>
	/// Layout of the 23 characters: indices 0 to 7 are upgrades, 8 a dash, 9 to 11 found Afonso,
	/// Didi and Beto, 12 a dash, 13 to 15 full shields, 16 to 18 weapon upgrades, 19 municaoUp, 20
	/// puloDuplo, 21 a dash and 22 firstNumber.
	/// </summary>
	[NonSerialized]
	public static string charPassword = "00000000-000-00000000-0" ;
	[NonSerialized]
	public static string creuzaLetters = "000000" ;
	[NonSerialized]
	public static float menteDidiTempo = 3599 ;
	[NonSerialized]
	public static float wallETempo = 3599 ;
	[NonSerialized]
	public static float portalTempo = 3599 ;
	[NonSerialized]
	public static float megazordTempo = 3599 ;
	[NonSerialized]
	public static float metalGearTempo = 3599 ;
	[NonSerialized]
	public static float godzillaTempo = 3599 ;
	[NonSerialized]
	public static float benderTempo = 3599 ;
	[NonSerialized]
	public static float optimusPrimeTempo = 3599 ;
	/// <summary>
	/// Loop counter shared by Save and Load.
	/// </summary>
	[HideInInspector]
	public int i ;

	public virtual void OnEnable ()
	{
		// Load writes into this array, so it has to exist before the loadGame check.
		if( CharacterStats.upgradesColetados == null )
			CharacterStats.upgradesColetados = new int[ 8 ] ;
		if( CharacterStats.bossPassword == null )
			CharacterStats.bossPassword = "00000000" ;
		if( CharacterStats.creuzaLetters == null )
			CharacterStats.creuzaLetters = "000000" ;
		if( CharacterStats.charPassword == null )
			CharacterStats.charPassword = "00000000-000-00000000-0" ;
		if( CharacterStats.creuzaLetters == null )
			CharacterStats.creuzaLetters = "000000" ;
		// Load runs before Save, so with both flags set the values just read are written straight
		// back.
		if( this.loadGame )
		{
			this.Load() ;
			this.loadGame = false ;
		}
		if( this.saveGame )
		{
			this.Save() ;
			this.saveGame = false ;
		}
	}

	public virtual void Save ()
	{
		Debug.Log( "Saving" ) ;
		// Starting again from the template means a flag that is now false comes out as '0' instead
		// of keeping a '1' from an earlier save.
		CharacterStats.charPassword = "00000000-000-00000000-0" ;
		this.i = 0 ;
		while( this.i < 8 )
		{
			if( CharacterStats.upgradesColetados[ this.i ] == 1 )
			{
				// Remove followed by Insert replaces one character and keeps the length at 23, so
				// the fixed indices used later stay valid; for i = 3 the fourth character becomes
				// '1'.
				CharacterStats.charPassword = CharacterStats.charPassword.Remove( this.i, 1 ) ;
				CharacterStats.charPassword = CharacterStats.charPassword.Insert( this.i, "1" ) ;
			}
			this.i++ ;
		}
		// Only a shield of exactly 3 sets its digit.
		if( CharacterStats.afonsoShield == 3 )
		{
			CharacterStats.charPassword = CharacterStats.charPassword.Remove( 13, 1 ) ;
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 13, "1" ) ;
		}
		if( CharacterStats.didiShield == 3 )
		{
			CharacterStats.charPassword = CharacterStats.charPassword.Remove( 14, 1 ) ;
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 14, "1" ) ;
		}
		if( CharacterStats.betoShield == 3 )
		{
			CharacterStats.charPassword = CharacterStats.charPassword.Remove( 15, 1 ) ;
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 15, "1" ) ;
		}
		if( CharacterStats.afonsoArmaUp )
		{
			CharacterStats.charPassword = CharacterStats.charPassword.Remove( 16, 1 ) ;
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 16, "1" ) ;
		}
		if( CharacterStats.didiArmaUp )
		{
			CharacterStats.charPassword = CharacterStats.charPassword.Remove( 17, 1 ) ;
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 17, "1" ) ;
		}
		if( CharacterStats.betoArmaUp )
		{
			CharacterStats.charPassword = CharacterStats.charPassword.Remove( 18, 1 ) ;
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 18, "1" ) ;
		}
		if( CharacterStats.municaoUp )
		{
			CharacterStats.charPassword = CharacterStats.charPassword.Remove( 19, 1 ) ;
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 19, "1" ) ;
		}
		if( CharacterStats.puloDuplo )
		{
			CharacterStats.charPassword = CharacterStats.charPassword.Remove( 20, 1 ) ;
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 20, "1" ) ;
		}
		if( CharacterStats.foundAfonso )
		{
			CharacterStats.charPassword = CharacterStats.charPassword.Remove( 9, 1 ) ;
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 9, "1" ) ;
		}
		if( CharacterStats.foundDidi )
		{
			CharacterStats.charPassword = CharacterStats.charPassword.Remove( 10, 1 ) ;
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 10, "1" ) ;
		}
		if( CharacterStats.foundBeto )
		{
			CharacterStats.charPassword = CharacterStats.charPassword.Remove( 11, 1 ) ;
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 11, "1" ) ;
		}
		// Index 22 is removed first; with firstNumber 2 the string then ends in '2'.
		CharacterStats.charPassword = CharacterStats.charPassword.Remove( 22, 1 ) ;
		if( CharacterStats.firstNumber == 0 )
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 22, "0" ) ;
		if( CharacterStats.firstNumber == 1 )
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 22, "1" ) ;
		if( CharacterStats.firstNumber == 2 )
			CharacterStats.charPassword = CharacterStats.charPassword.Insert( 22, "2" ) ;
		// Load reads these same key names, including Tiro, Defesa and characterPassword for
		// charPassword.
		PlayerPrefs.SetString( "tipoItems", CharacterStats.tipoItems ) ;
		PlayerPrefs.SetFloat( "umHomem", CharacterStats.umHomem ) ;
		PlayerPrefs.SetFloat( "encontrouChave", CharacterStats.encontrouChave ) ;
		PlayerPrefs.SetFloat( "liberouFaseFinal", CharacterStats.liberouFaseFinal ) ;
		PlayerPrefs.SetFloat( "Tiro", CharacterStats.tiro ) ;
		PlayerPrefs.SetFloat( "botasFerro", CharacterStats.botasFerro ) ;
		PlayerPrefs.SetFloat( "Defesa", CharacterStats.defesa ) ;
		PlayerPrefs.SetFloat( "coolDown", CharacterStats.coolDown ) ;
		PlayerPrefs.SetInt( "numeroItems", CharacterStats.numeroItems ) ;
		PlayerPrefs.SetInt( "dinheiro", CharacterStats.dinheiro ) ;
		PlayerPrefs.SetString( "creuzaLetters", CharacterStats.creuzaLetters ) ;
		PlayerPrefs.SetString( "bossPassword", CharacterStats.bossPassword ) ;
		PlayerPrefs.SetString( "characterPassword", CharacterStats.charPassword ) ;
		PlayerPrefs.SetFloat( "menteDidiTempo", CharacterStats.menteDidiTempo ) ;
		PlayerPrefs.SetFloat( "wallETempo", CharacterStats.wallETempo ) ;
		PlayerPrefs.SetFloat( "portalTempo", CharacterStats.portalTempo ) ;
		PlayerPrefs.SetFloat( "megazordTempo", CharacterStats.megazordTempo ) ;
		PlayerPrefs.SetFloat( "metalGearTempo", CharacterStats.metalGearTempo ) ;
		PlayerPrefs.SetFloat( "godzillaTempo", CharacterStats.godzillaTempo ) ;
		PlayerPrefs.SetFloat( "benderTempo", CharacterStats.benderTempo ) ;
		PlayerPrefs.SetFloat( "optimusPrimeTempo", CharacterStats.optimusPrimeTempo ) ;
		Debug.Log( CharacterStats.charPassword ) ;
	}

	/// <summary>
	/// The inverse of Save: every value comes back under the key Save wrote it to, and the flags
	/// are decoded from the same indices of charPassword. Values Save does not write stay as they are.
	/// </summary>
	public virtual void Load ()
	{
		Debug.Log( "Loading" ) ;
		// A key that was never written reads back as 0 for floats and ints and as an empty string
		// for strings.
		CharacterStats.tipoItems = PlayerPrefs.GetString( "tipoItems" ) ;
		CharacterStats.umHomem = PlayerPrefs.GetFloat( "umHomem" ) ;
		CharacterStats.encontrouChave = PlayerPrefs.GetFloat( "encontrouChave" ) ;
		CharacterStats.liberouFaseFinal = PlayerPrefs.GetFloat( "liberouFaseFinal" ) ;
		CharacterStats.tiro = PlayerPrefs.GetFloat( "Tiro" ) ;
		CharacterStats.botasFerro = PlayerPrefs.GetFloat( "botasFerro" ) ;
		CharacterStats.defesa = PlayerPrefs.GetFloat( "Defesa" ) ;
		CharacterStats.coolDown = PlayerPrefs.GetFloat( "coolDown" ) ;
		CharacterStats.numeroItems = PlayerPrefs.GetInt( "numeroItems" ) ;
		CharacterStats.dinheiro = PlayerPrefs.GetInt( "dinheiro" ) ;
		CharacterStats.creuzaLetters = PlayerPrefs.GetString( "creuzaLetters" ) ;
		CharacterStats.bossPassword = PlayerPrefs.GetString( "bossPassword" ) ;
		CharacterStats.charPassword = PlayerPrefs.GetString( "characterPassword" ) ;
		CharacterStats.menteDidiTempo = PlayerPrefs.GetFloat( "menteDidiTempo" ) ;
		CharacterStats.wallETempo = PlayerPrefs.GetFloat( "wallETempo" ) ;
		CharacterStats.portalTempo = PlayerPrefs.GetFloat( "portalTempo" ) ;
		CharacterStats.megazordTempo = PlayerPrefs.GetFloat( "megazordTempo" ) ;
		CharacterStats.metalGearTempo = PlayerPrefs.GetFloat( "metalGearTempo" ) ;
		CharacterStats.godzillaTempo = PlayerPrefs.GetFloat( "godzillaTempo" ) ;
		CharacterStats.benderTempo = PlayerPrefs.GetFloat( "benderTempo" ) ;
		CharacterStats.optimusPrimeTempo = PlayerPrefs.GetFloat( "optimusPrimeTempo" ) ;
		this.i = 0 ;
		while( this.i < 8 )
		{
			// A '1' at index i marks upgrade i as collected; any other character reads as 0.
			CharacterStats.upgradesColetados[ this.i ] = CharacterStats.charPassword[ this.i ] == '1' ? 1 : 0 ;
			this.i++ ;
		}
		CharacterStats.foundAfonso = CharacterStats.charPassword[ 9 ] == '1' ;
		CharacterStats.foundDidi = CharacterStats.charPassword[ 10 ] == '1' ;
		CharacterStats.foundBeto = CharacterStats.charPassword[ 11 ] == '1' ;
		CharacterStats.afonsoShield = CharacterStats.charPassword[ 13 ] == '1' ? 3 : 0 ;
		CharacterStats.didiShield = CharacterStats.charPassword[ 14 ] == '1' ? 3 : 0 ;
		CharacterStats.betoShield = CharacterStats.charPassword[ 15 ] == '1' ? 3 : 0 ;
		CharacterStats.afonsoArmaUp = CharacterStats.charPassword[ 16 ] == '1' ;
		CharacterStats.didiArmaUp = CharacterStats.charPassword[ 17 ] == '1' ;
		CharacterStats.betoArmaUp = CharacterStats.charPassword[ 18 ] == '1' ;
		CharacterStats.municaoUp = CharacterStats.charPassword[ 19 ] == '1' ;
		CharacterStats.puloDuplo = CharacterStats.charPassword[ 20 ] == '1' ;
		// Save leaves index 22 out when firstNumber was not 0, 1 or 2.
		if( CharacterStats.charPassword.Length > 22 )
			CharacterStats.firstNumber = CharacterStats.charPassword[ 22 ] - '0' ;
	}

}
