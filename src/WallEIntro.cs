/*
 * Plays a boss intro. Start freezes the player's movement, switching and shooting, begins fading
 * the HUD music, and after 1.5 s plays this object's animation. The other public methods show the
 * boss bar, place a question mark by the player, start boss music and shake the camera. turnOnBoss
 * activates the boss and boulder, restores control and destroys this object.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class WallEIntro : MonoBehaviour
{
    [HideInInspector]
    public GameObject player;
    public GameObject bossBar;
    public GameObject boss;
    public GameObject interrogation;
    public GameObject bossMusic;
    public GameObject boulder;	
    [HideInInspector]
    public bool endMusic;	
    [HideInInspector]
    public GameObject music;
    public virtual IEnumerator  Start (){
        music = GameObject.Find("HUD");
        player = GameObject.FindWithTag("Player");
        ((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
        PlayerController.stop = true;
        ((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;
        AimControl.canShoot = false;
        endMusic = true;
        yield return new WaitForSeconds(1.5f);
        animation.Play();		
    }
    public virtual void  activateBossBar (){
        bossBar.SetActive(true);		
    }
    public virtual void  activateInterrogation (){
        interrogation.SetActive(true);
        // Placed one unit right and two up from the player at the time of the call.
        interrogation.transform.position = player.transform.position + (Vector3)new Vector2(1, 2);			
    }
    public virtual void  turnMusic (){
        bossMusic.SetActive(true);
    }
    public virtual void  Shake (){
        NewCameraMovement.shake = true;
    }
    public virtual void  turnOnBoss (){
        boss.SetActive(true);
        boulder.SetActive(true);
        PlayerController.stop = false;
        ((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = false;
        AimControl.canShoot = true;
        Destroy(this.gameObject);
    }
    public virtual void  Update (){
        // Nothing in this class clears endMusic, so the HUD volume drops by one per second until
        // it reaches zero.
        if(endMusic)
            music.audio.volume = music.audio.volume - Time.deltaTime;
    }
}
