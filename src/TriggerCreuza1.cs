/*
 * Resets static game state on enable: the checkpoint number, the mount flag, both character lists
 * and the aim signal. It enables its collider three seconds after start. When a Player-tagged
 * object other than "CharacterBegin(Clone)" touches it, it freezes the player's movement,
 * collision, character switching and shooting, then shows the dialogue that matches the player's
 * name.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class TriggerCreuza1 : MonoBehaviour
{
    [HideInInspector]
    public GameObject player;
    public GameObject dialogoAfonso;
    public GameObject dialogoDidi;
    public GameObject dialogoBeto;
    public virtual void  OnEnable () {
        RealCheckPoint.checkNumber = 0;
        RoboMontariaVazio.montou = false;
        ChangeCharacter.characterArray = new System.Collections.Generic.List<GameObject>();
        ChangeCharacter.deadCharacterArray = new System.Collections.Generic.List<GameObject>();
        AimControl.sinal = 0;
    }
    public virtual IEnumerator  Start (){
        // Nothing in this class enables the collider sooner, so if it starts disabled, contacts in
        // the first three seconds reach no handler.
        yield return new WaitForSeconds(3);
        collider.enabled = true;
    }
    public virtual void  OnCollisionEnter ( Collision hit  ){
        if(hit.gameObject.tag == "Player")
        {
            Debug.Log(player);
            if(hit.gameObject.name == "CharacterBegin(Clone)" || hit.gameObject == null)
                return;
            // The player handled is whatever FindWithTag returns, which need not be
            // hit.gameObject.
            player = GameObject.FindWithTag("Player");
            ((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
            PlayerController.stop = true;
            player.collider.enabled = false;
            ((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;
            AimControl.canShoot = false;				
            // Any other name shows no dialogue, but the freeze above still applies.
            if(player.name == "Afonso")
                dialogoAfonso.SetActive(true);
            if(player.name == "Beto")
                dialogoBeto.SetActive(true);
            if(player.name == "Didi")
                dialogoDidi.SetActive(true);
        }
    }
}
