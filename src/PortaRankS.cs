using UnityEngine;

[System.Serializable]
public class PortaRankS : MonoBehaviour
{

	
	public virtual void Start ()
	{
		// The door stays only if at least one stored level time is above its limit; otherwise it
		// is removed.
		if (!(CharacterStats.menteDidiTempo > 110 || 
		    CharacterStats.portalTempo > 155 || 
		    CharacterStats.wallETempo > 115 || 
		    CharacterStats.metalGearTempo > 150 || 
		    CharacterStats.godzillaTempo > 130 || 
		    CharacterStats.benderTempo > 180 || 
		    CharacterStats.megazordTempo > 220 ||
		    CharacterStats.optimusPrimeTempo > 110)) {
			Destroy (gameObject);
		}
	}
}
