using System.Collections;
using UnityEngine;

/// <summary>
/// The music source is shared through a static field by all instances. It stops the music, plays
/// the cue once, and repeats every tempo seconds while enabled.
/// </summary>
[System.Serializable]
public class SoundCombo : MonoBehaviour
{
	 [System.NonSerialized]
	public static GameObject source;
	public AudioClip audioClip;//Audio que ira tocar
	public float tempo;//Tempo que esperara para tocar outro audio
	 [HideInInspector]
	public float originalVolume;//Volume original do audio do jogo
	public float volume;//Novo volume do source
 
	public virtual void  OnEnable (){
		// Zero stands for "not set", so a volume of exactly 0 can't be chosen and becomes 1.
		if ( volume == 0){//Caso o volume não tenha sido definido
			volume = 1;//Faz o audio tocar no volume maximo
		}
		if ( source == null){//Caso o source não tenha sido definido
			source = GameObject.Find("Audio1");//Faz o source ser igual ao audioSource que esta tocando a musica
		}
		// The music volume is read once. A real original volume of 0 gets read again on the next
		// enable.
		if ( originalVolume == 0){//Caso o originaVolume não tenha sido definido
			originalVolume = GameObject.Find("Audio1").GetComponent<AudioSource>().volume;//Faz o originalVolume receber o volume do audio que esta tocando
		}
		StartCoroutine(SoundEffect());//Chama a co-rotina do efeito sonoro
	}
	
	public virtual IEnumerator  SoundEffect (){
		// Waiting one frame lets the OnEnable of every instance finish before the music stops.
		yield return null;
		source.GetComponent<AudioSource>().Stop();//Faz o audioSource da musica parar
		source.GetComponent<AudioSource>().volume = volume;//Muda o volume do audioSource
		source.GetComponent<AudioSource>().PlayOneShot(audioClip);//Toca o audio com o novo volume uma unica vez
		yield return new WaitForSeconds (tempo);//Espera tantos segundos
		Next();//Chama a função que volta a tocar a musica
	}
	
	public virtual void  OnDisable (){
		StopAllCoroutines();
		// Restores only the volume, not the stopped music. It also throws if no Audio1 was ever
		// found.
		source.GetComponent<AudioSource>().volume = originalVolume;//Caso o script seja desabilitado, ele faz com que o volume do audioSource volte ao original
	}
	
	public virtual void  Next (){
		if ( enabled){//Caso o script esteja habilitado
			StartCoroutine(SoundEffect());//Faz a co-rotina se repetir
		}
	}
}
