/*
 * When CharacterStats.defesa equals 1, shows this renderer and sets dano on the Moto object's
 * motoKill to 0.7.
 */
using UnityEngine;

[System.Serializable]
public class defesaBarMoto : MonoBehaviour {
	
	
	
	public  void Start () {
		
		if(CharacterStats.defesa==1){
			renderer.enabled = true;
			((motoKill)UnityEngine.GameObject.Find("Moto").GetComponent(typeof(motoKill))).dano = .7f;
			
		}
	}
}
