using System.Collections;
using UnityEngine;

/// <summary>
/// Fades each image out in turn, then waits for a key press and fades the first three back in
/// before loading MainMenu.
/// </summary>
[System.Serializable]
public class SistemaCutsceneModoExtra : MonoBehaviour
{
	public SpriteRenderer[] fadeOut;
	 [HideInInspector]
	public int i;//Contador
	 [HideInInspector]
	public int i2;//Contador
	 [HideInInspector]
	public bool apertar;
	public GameObject seta;
 
	public virtual IEnumerator  Start (){
		i = 0;//Começa o contador
		while ( i < fadeOut.Length){//Enquanto o contador for menor que o tamanho do array, repete o loop
			i2 = 0;//Começa o segundo contador
			while ( i2 < 4){//Enquanto o segundo contador for menor que 4, repete o loop
				yield return new WaitForSeconds (0.2f);//Espera 0.2 segundos
				// Four steps of 0.25 take a fully opaque image to alpha 0 over 0.8 s.
				float novoAlpha = fadeOut[i].color.a - 0.25f;//Cria uma nova variavel para diminuir o alpha da imagem
				Color novaCor = fadeOut[i].color;
				novaCor.a = novoAlpha;//Seta a mudança de alpha
				fadeOut[i].color = novaCor;
				i2++;
			}
			yield return new WaitForSeconds (2.4f);//Espera um pouco mais de tempo após repetir o primeiro contador 4 vezes, para dar um tempo
			i++;
		}
		yield return new WaitForSeconds (1);//Espera mais 1 segundo
		seta.SetActive(true);//Ativa a seta
		apertar = true;//Ativa o bool
	}
	
	public virtual void  Update (){
		// apertar is set only after all fades finish, so pressing a key earlier does nothing.
		if ( apertar && seta.active){//Se estiver com a seta ativada e o Bool apertar ativado
			if ( Input.GetKeyDown(Controles.pular) || Input.GetKeyDown(Controles.pausar) || Input.GetKeyDown(Controles.atirar) || Input.GetKeyDown("space") || Input.GetKeyDown("return")){//Se apertar os botões abaixo, ele irá ativar o efeito de saida
				seta.SetActive(false);//Desativa a seta
				StartCoroutine(Fechar());//Começa a transição da imagem
			}//Botões - pular,pausar,atirar,espaço e ENTER
		}
	}
	
	/// <summary>
	/// This assumes fadeOut holds at least three images. Indexes 0 to 2 are used without a check.
	/// </summary>
	public virtual IEnumerator  Fechar (){
		i2 = 0;//Começa o contador
		while ( i2 < 4){//Enquanto o contador for menor que 4, o loop se repete
			yield return new WaitForSeconds (0.2f);//Espera 0.2 segundos 
			float alpha0 = fadeOut[0].color.a + 0.25f;//Cria uma nova variavel e faz um calculo para aumentar o alpha da imagem
			Color cor0 = fadeOut[0].color;
			cor0.a = alpha0;//Muda o valor do alpha da imagem
			fadeOut[0].color = cor0;
			float alpha1 = fadeOut[1].color.a + 0.25f;
			Color cor1 = fadeOut[1].color;
			cor1.a = alpha1;
			fadeOut[1].color = cor1;
			float alpha2 = fadeOut[2].color.a + 0.25f;
			Color cor2 = fadeOut[2].color;
			cor2.a = alpha2;
			fadeOut[2].color = cor2;
			i2++;
		}
		yield return new WaitForSeconds (1);//Espera 1 segundo
		Application.LoadLevel("MainMenu");//Volta para a as sala da MainMenu
	}
}
