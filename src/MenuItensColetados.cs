/*
 * Fills in the collected-items menu by enabling the renderer of each scene object whose
 * CharacterStats flag is set. There is one object per found character, shield, weapon upgrade,
 * ammo upgrade and double jump.
 */
using UnityEngine;

public class MenuItensColetados : MonoBehaviour {
	
	// Use this for initialization
	public virtual void  OnEnable (){
		// Objects are looked up by name on every enable, so each named object must exist in the
		// scene when its flag is set.
		if (CharacterStats.foundAfonso)
			GameObject.Find ("RostoAfonso").renderer.enabled = true;
		if (CharacterStats.foundDidi)
			GameObject.Find ("RostoDidi").renderer.enabled = true;
		if (CharacterStats.foundBeto)
			GameObject.Find ("RostoBeto").renderer.enabled = true;
		// Shield icons appear only at a value of exactly 3, not at any other count.
		if (CharacterStats.afonsoShield == 3)
			GameObject.Find ("vidaAfonso").renderer.enabled = true;
		if (CharacterStats.didiShield == 3)
			GameObject.Find ("vidaDidi").renderer.enabled = true;
		if (CharacterStats.betoShield == 3)
			GameObject.Find ("vidaBeto").renderer.enabled = true;
		if (CharacterStats.afonsoArmaUp)
			GameObject.Find ("ArmaAfonso").renderer.enabled = true;
		if (CharacterStats.didiArmaUp)
			GameObject.Find ("ArmaDidi").renderer.enabled = true;
		if (CharacterStats.betoArmaUp)
			GameObject.Find ("ArmaBeto").renderer.enabled = true;
		if (CharacterStats.municaoUp)
			GameObject.Find ("Municao").renderer.enabled = true;
		if (CharacterStats.puloDuplo)
			GameObject.Find ("PuloDuplo").renderer.enabled = true;
	}
	
	public AudioClip cancelMenu;
}
