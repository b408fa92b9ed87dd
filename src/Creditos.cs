/*
 * Runs the ending as one coroutine. It lowers the alpha of the fadeOutCutsceneMoto cover, then
 * shows each fadeOutTextos entry in turn with a fade, a three-second hold and a fade back. Next it
 * raises the cover again while lowering this object's audio, switches to the credits cutscene with
 * the MusicaFinal music, and fades the credits cover away. Every fade changes alpha by 0.25 four
 * times, 0.2 seconds apart. The fields i and i2 are shared loop counters, and each loop resets
 * them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Creditos : MonoBehaviour {

	public GameObject cutsceneMoto;
	public GameObject cutsceneCreditos;
	public SpriteRenderer fadeOutCutsceneMoto;
	public SpriteRenderer fadeOutCreditos;
	public SpriteRenderer[] fadeOutTextos;
	//array dos textos

	[HideInInspector] 
	public int i = 0;

	[HideInInspector] 
	public int i2 = 0;
	
	public IEnumerator Start () {
		// A zero umHomem leaves the terminouGame key unchanged; any other value stores 1 there.
		if(CharacterStats.umHomem != 0) PlayerPrefs.SetFloat("terminouGame", 1);

		for (i = 0; i < 4; i++)
		{
			yield return new WaitForSeconds(0.2f);
			
			float alpha = fadeOutCutsceneMoto.color.a - 0.25f;
			Color newColor = fadeOutCutsceneMoto.color;
   			newColor.a = alpha;
   			fadeOutCutsceneMoto.color = newColor;
		}

		yield return new WaitForSeconds(1f);


		// Each text's parent is active only during its own turn. An empty array skips straight to
		// the scene fade.
		for (i = 0; i < fadeOutTextos.Length; i++)
		{
			//ativado objetos de textos
			fadeOutTextos[i].transform.parent.gameObject.SetActive(true);

			//fade de entrada
			for (i2 = 0; i2 < 4; i2++)
			{
				yield return new WaitForSeconds(0.2f);
				
				float alpha = fadeOutTextos[i].color.a - 0.25f;
				Color newColor = fadeOutTextos[i].color;
	   			newColor.a = alpha;
	   			fadeOutTextos[i].color = newColor;
			}

			//"delay" de espera
			yield return new WaitForSeconds(3);

			//fade de saida
			for (i2 = 0; i2 < 4; i2++)
			{
				yield return new WaitForSeconds(0.2f);
				
				float alpha = fadeOutTextos[i].color.a + 0.25f;
				Color newColor = fadeOutTextos[i].color;
	   			newColor.a = alpha;
	   			fadeOutTextos[i].color = newColor;
			}

			yield return new WaitForSeconds(1);
			
			//fim da sequencia, desativa objeto atual e inicia proximo
			fadeOutTextos[i].transform.parent.gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(1);


		//fadeout da cena
		for (i = 0; i < 4; i++)
		{
			yield return new WaitForSeconds(0.2f);
			
			float alpha = fadeOutCutsceneMoto.color.a + 0.25f;
			Color newColor = fadeOutCutsceneMoto.color;
   			newColor.a = alpha;
   			fadeOutCutsceneMoto.color = newColor;
   			// Four steps of 0.25 take a volume of 1 down to 0 as the cover alpha rises by 1.
   			audio.volume = audio.volume - 0.25f;
		}

		audio.Stop();

		cutsceneMoto.SetActive(false);

		yield return new WaitForSeconds(1);

		// MusicaFinal must exist and be active here, because Find only returns active objects.
		GameObject.Find("MusicaFinal").audio.Play();
		cutsceneCreditos.SetActive(true);

		for (i = 0; i < 4; i++)
		{
			yield return new WaitForSeconds(0.2f);
			
			float alpha = fadeOutCreditos.color.a - 0.25f;
			Color newColor = fadeOutCreditos.color;
   			newColor.a = alpha;
   			fadeOutCreditos.color = newColor;
		}
	}
}
