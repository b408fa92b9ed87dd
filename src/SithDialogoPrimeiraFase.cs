using System.Collections;
using UnityEngine;

/// <summary>
/// Same freeze and camera pan as SithDialogo2, but the offset is a fixed 5 units and no audio
/// plays.
/// </summary>
[System.Serializable]
public class SithDialogoPrimeiraFase : MonoBehaviour
{
	 [HideInInspector]
	public GameObject player;//Player 
	 [HideInInspector]
	public Transform myCamera;//Camera principal
	public float cameraDestiny;//Destino da camera
	public GameObject dialogoAfonso;//Dialogo para o Afonso
	public GameObject dialogoDidi;//Dialogo para o Didi
	public GameObject dialogoBeto;//Dialogo para o Beto
 
	public virtual IEnumerator  Start (){
		player = GameObject.FindWithTag("Player");//Player igual a player
		myCamera = GameObject.Find("CameraOrto").transform;//Camera Ortografica
		((NewCameraMovement)myCamera.GetComponent(typeof(NewCameraMovement))).enabled = false;//Desabilita o movimento da câmera
		// This hardcoded 5 is the only difference from the configurable movimentoCamera used
		// elsewhere.
		cameraDestiny = player.transform.position.x + 5;//Destino da camera
		((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;//Faz o personagem parar
		PlayerController.stop = true;
		player.collider.enabled = false;//Desabilita o collider do player
		((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;//Não pode trocar de personagem
		AimControl.canShoot = false;//Não pode atirar
		yield return new WaitForSeconds (1);//Espera um segundo
		// The rider's name is what selects the dialogue.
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
		Debug.Log(player.name);
	}
	
	public virtual void  Update (){
		Vector3 novaPosicao = myCamera.position;
		novaPosicao.x = Mathf.MoveTowards(novaPosicao.x,cameraDestiny,Time.deltaTime * 5);
		myCamera.position = novaPosicao;
	}
}
