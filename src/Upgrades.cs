/*
 * Handles collectible upgrades, each tied by meuNumero to a slot in the shared
 * CharacterStats.upgradesColetados array. At start, a collected upgrade destroys its parent;
 * otherwise the object deactivates unless mapaHUD is set. On contact with a player not named
 * "RoboMontaria", each set flag is handled in turn. Health and weapon apply only if the current
 * character lacks them or umHomem is nonzero; jump and ammo always apply. An applied upgrade plays
 * the clip on "Audio1", marks its slot 1 and destroys this object.
 */
using UnityEngine;
[System.Serializable]
public class Upgrades : MonoBehaviour
{	
    public GameObject creuza;
    public int meuNumero;
    public bool vida;
    [HideInInspector]
    public bool avisou;
    public bool arma;
    public bool pulo;  
    public bool municao;
    public bool mapaHUD;
    [HideInInspector]
    public GameObject player;
    [HideInInspector]
    public int i;
    public virtual void  Start (){
        // The array is null until something is collected. When this class creates it, it has 8
        // slots, so meuNumero must be 0 to 7.
        if(CharacterStats.upgradesColetados != null && CharacterStats.upgradesColetados[meuNumero] == 1)
            Destroy(transform.parent.gameObject);
        else if(!mapaHUD)	
            gameObject.active = false;
    }
    public virtual void  OnCollisionEnter ( Collision hit  ){
        if(hit.gameObject.tag == "Player" && hit.gameObject.name != "RoboMontaria")
        {
            player = hit.gameObject;
            // && binds tighter than ||, so each name is paired with its own shield, and a shield
            // of 3 counts as full. For example, Didi with didiShield 2 qualifies, but with 3 does
            // not unless umHomem is nonzero. The else below pairs with this inner if, so JaPossui
            // runs only when a vida pickup is refused.
            if(vida)
                if(CharacterStats.umHomem != 0 || (player.name == "Afonso" && CharacterStats.afonsoShield != 3 || player.name == "Didi" && CharacterStats.didiShield != 3 || player.name == "Beto" && CharacterStats.betoShield != 3))	
            {	
                if(player.name == "Afonso")
                    CharacterStats.afonsoShield = 3;
                if(player.name == "Didi")
                    CharacterStats.didiShield = 3;
                if(player.name == "Beto")
                    CharacterStats.betoShield = 3;						
                // The clip is played through "Audio1" rather than this object, which is destroyed
                // next.
                GameObject.Find("Audio1").audio.PlayOneShot(audio.clip);	
                ((killPlayer)player.GetComponent(typeof(killPlayer))).health = 7;
                ((killPlayer)player.GetComponent(typeof(killPlayer))).shieldTotal = 3;
                ((killPlayer)player.GetComponent(typeof(killPlayer))).shield = 3;			
                if(CharacterStats.upgradesColetados == null)
                    CharacterStats.upgradesColetados = new int[8];
                CharacterStats.upgradesColetados[meuNumero] = 1;
                Destroy(this.gameObject);
            }
            else
                JaPossui();
            // The flag checks are separate ifs, so an object with several flags handles each of
            // them. Destroy only takes effect at the end of the frame.
            if(arma)
                if(CharacterStats.umHomem != 0 || (player.name == "Afonso" && CharacterStats.afonsoArmaUp == false || player.name == "Didi" && CharacterStats.didiArmaUp == false || player.name == "Beto" && CharacterStats.betoArmaUp == false))	
            {	
                if(player.name == "Afonso")
                    CharacterStats.afonsoArmaUp = true;
                if(player.name == "Didi")
                    CharacterStats.didiArmaUp = true;
                if(player.name == "Beto")
                    CharacterStats.betoArmaUp = true;					
                GameObject.Find("Audio1").audio.PlayOneShot(audio.clip);
                ((AimControl)player.GetComponent(typeof(AimControl))).powerup = true;
                if(CharacterStats.upgradesColetados == null)
                    CharacterStats.upgradesColetados = new int[8];
                CharacterStats.upgradesColetados[meuNumero] = 1;			
                Destroy(this.gameObject);
            }	
            else
                JaPossui();
            // Jump and ammo have no ownership check. Jump sets both the PlayerController and
            // CharacterStats double-jump flags.
            if(pulo)
            {
                GameObject.Find("Audio1").audio.PlayOneShot(audio.clip);
                if(CharacterStats.upgradesColetados == null)
                    CharacterStats.upgradesColetados = new int[8];
                CharacterStats.upgradesColetados[meuNumero] = 1;
                PlayerController.puloDuplo = true;
                CharacterStats.puloDuplo = true;
                Destroy(this.gameObject);
            }
            if(municao)
            {
                GameObject.Find("Audio1").audio.PlayOneShot(audio.clip);
                if(CharacterStats.upgradesColetados == null)
                    CharacterStats.upgradesColetados = new int[8];
                CharacterStats.upgradesColetados[meuNumero] = 1;
                CharacterStats.municaoUp = true;
                Destroy(this.gameObject);
            }			
        }
    }
    /// <summary>
    /// avisou limits the creuza notice to the first refusal for this object.
    /// </summary>
    public virtual void  JaPossui (){
        if(!avisou)
        {
            avisou = true;
            creuza.SetActive(true);
        }
    }
}
