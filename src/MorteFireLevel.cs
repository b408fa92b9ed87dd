/*
 * Plays the fire-level death: Update fades in the TelaVermelha2 sprite and lowers the HUD volume,
 * while Start waits 7 seconds and, unless Revive.morrendo is set, takes a life and loads
 * LoadNextLevel with this level stored in LoadNextLevel.nextLevel.
 */
using UnityEngine;
using System.Collections;

public class MorteFireLevel : MonoBehaviour {
	
	[HideInInspector]
	public GameObject tela;
	[HideInInspector]
	public GameObject minhaTela;
	[HideInInspector]
	public SpriteRenderer cor;
	[HideInInspector]
	public GameObject hud;
	[HideInInspector]
	public float x;
	[HideInInspector]
	public float y;

	IEnumerator  Start () {
		x = 1;
		
		hud = GameObject.Find("HUD");
		
		minhaTela = GameObject.Find("TelaVermelha2");
		cor = (SpriteRenderer)minhaTela.GetComponent(typeof(SpriteRenderer));
		
		yield return new WaitForSeconds(7);
		
		
		
		// usei bool aqui pq todos os trests de comparação de string davam errado!
		if(Revive.morrendo == false){
			CharacterStats.lifes--;
			LoadNextLevel.nextLevel = Application.loadedLevelName;
			
			Application.LoadLevel("LoadNextLevel");
		}
	}
	
	
	
	void Update () {
		
		Color novaCor = cor.color;
		
		// Alpha rises by 1 every 6 seconds and volume falls by 1 every 5.
		novaCor.a = cor.color.a + Time.deltaTime/6;
		cor.color = novaCor;
		
		hud.audio.volume -= Time.deltaTime/5;
	}
}
