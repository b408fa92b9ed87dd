/*
 * When CharacterStats.liberouFaseFinal equals 1, swaps this object's sprite for novoSprite and
 * destroys every object in objetosDestruir; otherwise nothing changes.
 */
using UnityEngine;

[System.Serializable]
public class creuzaMachineDestruida : MonoBehaviour {
	
	
	public 	Sprite novoSprite;
	public	GameObject[] objetosDestruir;
	[HideInInspector] public int i;
	
	public  void Start () {
		
		if(CharacterStats.liberouFaseFinal==1){
		    ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = novoSprite;
			for(i=0; i<objetosDestruir.Length;i++)
				Destroy(objetosDestruir[i]);
	}

		

	}

}
