using System.Collections;
using UnityEngine;

/// <summary>
/// On contact with the player it locks the controls, mutes the HUD music, and plays the dialogue.
/// When the dialogue is done it grants the upgrade and restores everything.
/// </summary>
[System.Serializable]
public class SoniaCapsule : MonoBehaviour
{
	 [HideInInspector]
	public float originalVolume;//Volume inicial do 'HUD'
	 [HideInInspector]
	public GameObject player;//Personagem que colidiu com a Sonia
	 [HideInInspector]
	public bool audioDown;//Para diminuir o volume
	public GameObject upgrade;//Arma recarregada depois do contato
	public GameObject sonia;//Animação da Sonia
	public GameObject textInicial;//Primeiro contato com a Sonia
	public GameObject textArma;//Outros contatos com a Sonia
	 [HideInInspector]
	public bool imobilizar;//Trava o jogador
 
	public virtual IEnumerator  OnCollisionEnter ( Collision hit  ){
		if ( hit.gameObject.tag == "Player"){//Se o objeto que colide ao cristal é tageado como 'Player'
			originalVolume = GameObject.Find("HUD").GetComponent<AudioSource>().volume;//Pegar o volume inicial
			player = hit.gameObject;//Achar o gameObject de colisão
			((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;//Parar o deltaX o jogador
			PlayerController.stop = true;//Parar o jogador
			player.GetComponent<Collider>().enabled = false;//Desativa o collider do player
			((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;//Impede de trocar de personagem
			AimControl.canShoot = false;//Impede o jogador de atirar
			sonia.SetActive(true);//Ativa a Sonia
			// The first-time text shows only while no character has a weapon upgrade or shield.
			if ( !CharacterStats.afonsoArmaUp && (CharacterStats.afonsoShield == 0f) && !CharacterStats.didiArmaUp && (CharacterStats.didiShield == 0f) && !CharacterStats.betoArmaUp && (CharacterStats.betoShield == 0f)){//Reprodução da fala 'textInicial'
				textInicial.SetActive(true);//Ativa o 'textInicial'
			}
			else {
				textArma.SetActive(true);//Ativa o 'textArma'
				Debug.Log("textarma ativado");
			}
			GameObject.Find("HUD").GetComponent<AudioSource>().volume = 0;//Mutar o os sons do jogo
			if ( Application.loadedLevelName == "FireLevelFinal"){
				((TemperaturaFireLevel)GameObject.Find("TemperaturaBar").GetComponent(typeof(TemperaturaFireLevel))).enabled = false;//Remove a veriavel temperatura do beto quando colide a Sonia
			}
			GetComponent<AudioSource>().Play();//Reproduzir audio da Sonia
			imobilizar = true;//Trava o jogador
			yield return new WaitForSeconds (1);//Espera um tempo
			imobilizar = false;//Deixa de travar o jogador
			// This waits until textArma is destroyed by other code. If it never is, the player
			// stays locked for good.
			while ( true ){
				Debug.Log("LOOPINFINITO");
				yield return new WaitForSeconds (0.5f);//Espera um tempo
				if ( textArma == null){
					break;//Indentifica se a fala foi mostrada para o jogador, 'textArma' funciona na all script, se o personagem tiver uma arma
				}
			}//Repete o processo até que seja mostrada a fala em 'textArma'
			Destroy(sonia);//Destroy a animação da capsula
			upgrade.SetActive(true);//Chama a arma do personagem
			((Shake)upgrade.GetComponent(typeof(Shake))).enabled = true;//Ativa a animação da arma, o balanço
			audioDown = true;//Realiza a expressão 'diminuir volume'
			yield return new WaitForSeconds (1);//Espera um tempo
			// The HUD music is stopped, then played again one frame later, so it restarts from the
			// beginning at the original volume.
			GameObject.Find("HUD").GetComponent<AudioSource>().Stop();//Acaba os audios
			yield return null;
			GameObject.Find("HUD").GetComponent<AudioSource>().Play();//Começa os audios
			GameObject.Find("HUD").GetComponent<AudioSource>().volume = originalVolume;//Restaurar o volume do começo
			// The collider is turned off so the sequence cannot run a second time.
			GetComponent<Collider>().enabled = false;//Removendo o collider da Sonia
			if ( Application.loadedLevelName == "FireLevelFinal"){
				((TemperaturaFireLevel)GameObject.Find("TemperaturaBar").GetComponent(typeof(TemperaturaFireLevel))).enabled = true;//Ativar a mudança de temperatura do beto, para mudar os ataques dos inimigos
			}
			player = hit.gameObject;
			((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
			PlayerController.stop = false;
			player.GetComponent<Collider>().enabled = true;
			((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = false;//Volta a trocar de personagens
			AimControl.canShoot = true;//Volta a poder atirar
		}
	}
	
	public virtual void  Update (){
		if ( audioDown){
			GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume - Time.deltaTime;
		}
		// This holds the lock every frame during the first second, overriding any other script
		// that tries to free the player.
		if ( imobilizar){
			((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;//Parar o deltaX o jogador
			PlayerController.stop = true;//Parar o jogador
			player.GetComponent<Collider>().enabled = false;//Desativa o collider do player
			((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;//Impede de trocar de personagem
			AimControl.canShoot = false;//Impede o jogador de atirar
		}
	}
}
