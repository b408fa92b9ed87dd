/*
 * On start, freezes the player's movement, collision, character switching and shooting. After one
 * second it sets liberouFaseFinal to 1 and shows myText. It does not restore control itself.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class aparicaoBoss : MonoBehaviour
{
    [HideInInspector]
    public GameObject player;
    public GameObject myText;
    public virtual IEnumerator  Start (){
        player = GameObject.FindWithTag("Player");
        ((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
        PlayerController.stop = true;
        player.collider.enabled = false;
        ((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;
        AimControl.canShoot = false;       
        yield return new WaitForSeconds(1);
        CharacterStats.liberouFaseFinal = 1;
        myText.SetActive(true);
    }
}
