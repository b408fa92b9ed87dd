using UnityEngine;
using System.Collections;

public class LinhaChegadaDidi : MonoBehaviour
{
	//mostradores
	public GameObject mostradorRelogio;
	public GameObject mostradorRank;
	[HideInInspector]
	public int i;
	//obstaculos
	public GameObject[] tilesBloqueio;
	//--------
	public bool perdeu;//ganhou ou perdeu?
	public Sprite menteDidiPerdeu;
	public GameObject menteDidi;
	//recorde
	public GameObject recordeObj;
	//ganhou obj / perdeu obj
	public GameObject perdeuObj;
	public GameObject ganhouObj;
	[HideInInspector]
	public int totalEmSegundos;//tempo em segundos
	//-------------------------------------------------------------------------
	public void OnCollisionEnter(Collision hit)//bem... n sei xD
	{
		//detecta se foi Didi q bateu    primeiro       acho q nunca acontece akk
		if(hit.gameObject.name == "MenteDidi")
		{
			perdeu = true;
			Vector3 escala = menteDidi.transform.localScale;
			escala.x *= -1;
			menteDidi.transform.localScale = escala;
		}
		//detecta o player
		if(hit.gameObject.tag == "Player")
		{
			Relogio.stop = true;//para o relogio
			collider.enabled = false;//desliga o collider da linha
			mostradorRelogio.GetComponent<FlashRenderer>().enabled = true;//ativa o flash do relogio (akakkaka)
			Debug.Log(mostradorRank.transform.position);
			Vector3 posicao = mostradorRelogio.transform.position;
			posicao.y += 0.15f;
			mostradorRelogio.transform.position = posicao;
			//ativa o mostrador de rank
			mostradorRank.SetActive(true);
			//checa o recorde
			checarRecorde();
			StartCoroutine(checarVitoria());//chama a checagem de vitoria xiiiii
		}
	}
	/// <summary>
	/// Losing reveals the blocking tiles 0.2 s apart, waits 5 s, fades the HUD music by 0.2 six
	/// times, then leaves the level.
	/// </summary>
	public IEnumerator checarVitoria()//funcao de checagem de vitoria
	{
		if(perdeu == true)//se o player perdeu akakka
		{
			perdeuObj.SetActive(true);//liga a detecção do seu quadradinho
			for(i = 0;i < tilesBloqueio.Length;i++)//liga todas as telhas q menteDidi nao passa
			{
				tilesBloqueio[i].renderer.enabled = true;//    O N UM DESSAS XD
				yield return new WaitForSeconds(0.2f);//rapidamente (as vezes ordem afeta a visao do usuario)
			}
			yield return new WaitForSeconds(5);//esepra um pouco
			for(i = 0;i < 6;i++)//vai diminuindo o volume da musica (pra transição)
			{
				GameObject.Find("HUD").audio.volume = GameObject.Find("HUD").audio.volume - 0.2f;
				yield return new WaitForSeconds(0.2f);
			}
			GameObject.Find("SairFase").GetComponent<sairFase>().enabled = true;//da um sair fase, kkka
			yield break;//pula o caso dele ter ganho
		}
		//caso o player tenha ido na frente mesmo
		ganhouObj.SetActive(true);//ativa o objeto de ganho, parabéns!
		//destroi a ultima teta suja de didi
		Destroy(tilesBloqueio[0].transform.parent.gameObject);
		//desliga o script q da animacao pro didi
		menteDidi.GetComponent<SpriteFrames>().enabled = false;
		//muda o sprite kkk pra didi descaasdo
		menteDidi.GetComponent<SpriteRenderer>().sprite = menteDidiPerdeu;
		menteDidi.transform.parent.animation.Stop();//pausa a animacao do didi akaka
	}
	public void checarRecorde()//checa o recorde
	{
		//primeiro, põe o tempo de minutos pra segundos
		totalEmSegundos = (Relogio.minutos * 60);
		//depois, soma o tempo de segundos
		totalEmSegundos += Relogio.segundos;
		//compara
		if(totalEmSegundos < CharacterStats.menteDidiTempo && perdeu == false)//n pode ser <= pra detectar o dobro de trofeu
		{
			//se o tempo for menor q o recorde, setar como recorde
			CharacterStats.menteDidiTempo = totalEmSegundos;
			if(perdeu == false)//pra n ativar o rekodi quando perde akhaka
				recordeObj.SetActive(true);//ativa o recorde do player
		}
	}
}
