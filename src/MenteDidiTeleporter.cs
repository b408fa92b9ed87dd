/*
 * Offers a level exit that removes itself unless CharacterStats.creuzaLetters equals "111110".
 * While the player touches it, a menu balloon shows above them, and pushing up during that contact
 * calls Teletransporte. Teletransporte freezes the player and enables the sairFase component on
 * the object named SairFase.
 */
using UnityEngine;

public class MenteDidiTeleporter : MonoBehaviour {
	[HideInInspector]
	public bool ativo;
	public Transform balaoMenu;

	public virtual void  Start (){
		if (CharacterStats.creuzaLetters != "111110")
			Destroy(gameObject);
	}

	public virtual void  OnCollisionEnter (Collision hit){
		if (hit.gameObject.tag == "Player") {
			// Parenting keeps the balloon 1.75 units above the player as they move.
			balaoMenu.position = hit.gameObject.transform.position + new Vector3(0, 1.75f, 0);
			balaoMenu.transform.parent = hit.gameObject.transform;
			ativo = true;
		}

	}

	public virtual void  OnCollisionExit (Collision hit){
		if (hit.gameObject.tag == "Player") {
			// The balloon is parked 30 units above the player instead of being hidden.
			balaoMenu.position = hit.gameObject.transform.position + new Vector3(0, 30, 0);
			balaoMenu.transform.parent = null;
			ativo = false;
		}
		
	}

	// Update is called once per frame
	public virtual void  Update (){
		// A value above 0.6 on the vertical axis requires a clear upward push.
		if (ativo && Input.GetAxis ("Vertical") > 0.6f)
			Teletransporte ();
	}
	 
	public virtual void Teletransporte () {
		// Disabling its own collider stops new contacts from showing the balloon again.
		collider.enabled = false;
		Vector3 pos = balaoMenu.position;
		pos.y = balaoMenu.position.y + 50;
		balaoMenu.position = pos;
		balaoMenu.transform.parent = null;
		ativo = false;
		player = GameObject.FindWithTag("Player");
		((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
		PlayerController.stop = true;
		player.collider.enabled = false;
		((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;
		AimControl.canShoot = false;
		((sairFase)GameObject.Find ("SairFase").GetComponent(typeof(sairFase))).enabled = true;
	}

	[HideInInspector]
	public GameObject player;
}
