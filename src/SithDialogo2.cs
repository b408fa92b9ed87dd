using System.Collections;
using UnityEngine;

/// <summary>
/// Freezes the player and slides the camera movimentoCamera units along X from the player's
/// position, then shows the dialogue for the current character.
/// </summary>
[System.Serializable]
public class SithDialogo2 : MonoBehaviour
{
	 [HideInInspector]
	public GameObject player;//Player 
	 [HideInInspector]
	public Transform myCamera;//Camera principal
	public float movimentoCamera;//Movimento da camera
	 [HideInInspector]
	public float cameraDestiny;//Destino da camera
	public GameObject dialogoAfonso;//Dialogo para o Afonso
	public GameObject dialogoDidi;//Dialogo para o Didi
	public GameObject dialogoBeto;//Dialogo para o Beto
 
	public virtual IEnumerator  Start (){
		player = GameObject.FindWithTag("Player");//Player igual a player
		myCamera = GameObject.Find("CameraOrto").transform;//Camera Ortografica
		((NewCameraMovement)myCamera.GetComponent(typeof(NewCameraMovement))).enabled = false;//Desabilita o movimento da câmera
		// The target is fixed at Start, so later player movement does not change where the camera
		// goes.
		cameraDestiny = player.transform.position.x + movimentoCamera;
		((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;//Faz o personagem parar
		PlayerController.stop = true;
		player.collider.enabled = false;//Desabilita o collider do player
		((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;//Não pode trocar de personagem
		AimControl.canShoot = false;//Não pode atirar
		yield return new WaitForSeconds (1);//Espera um segundo
		// On the mount, its rider decides which dialogue appears. If the name matches none of the
		// three, nothing is shown.
		if ( player.name == "RoboMontaria"){
			player = ((RoboMontariaController)player.GetComponent(typeof(RoboMontariaController))).player;//Caso o RoboMontaria esteja sem a cabeça
		}
		if ( player.name == "Afonso"){//Caso o personagem seja o Afonso
			dialogoAfonso.SetActive(true);//Ativa o dialogoAfonso
		}
		if ( player.name == "Beto"){//Caso o personagem seja o beto
			dialogoBeto.SetActive(true);//Ativa o dialogoBeto
		}
		if ( player.name == "Didi"){//Caso o personagem seja o Didi
			dialogoDidi.SetActive(true);//Ativa o dialogoDidi
		}
		yield return new WaitForSeconds (1.5f);//Espera 1.5 segundo
		audio.Play();//Toca o audio
	}
	
	public virtual void  Update (){
		// Moves at most 5 units per second and stops exactly on the target.
		Vector3 novaPosicao = myCamera.position;
		novaPosicao.x = Mathf.MoveTowards(novaPosicao.x,cameraDestiny,Time.deltaTime * 5);
		myCamera.position = novaPosicao;
	}
}
