/*
 * Runs the player's extra-item HUD slot. Start finds the cooldown bar and the orthographic camera,
 * shows the HUD icon whose object name matches CharacterStats.tipoItems, and disables the slot and
 * shifts the HUD if the player has no items. Update shrinks the bar while the item is cooling
 * down, and once it is empty the extra-item key calls UseItem. UseItem refills the bar, spawns a
 * prefab chosen by item type or by a random roll, and spends one item. When the player object is
 * named "Moto", UseItem attaches the spawned object to it.
 */
using System;
using UnityEngine;
//==========================
[System.Serializable]
public class ItemSuporte : MonoBehaviour {
//==========================
	[HideInInspector]
	public int randomNum;

	[HideInInspector]
	public bool coolDown;

	[HideInInspector]
	public GameObject preto;
	[HideInInspector]
	public Transform cameraOrto;

	[HideInInspector]
	public float coolDownTime;

	[HideInInspector]
	public GameObject thisObject;
	public GameObject object1;
	public GameObject object2;
	public GameObject object4;
	public GameObject object5;
	public GameObject object6;

	[HideInInspector]
	public int i;

	public void Start () {
		cameraOrto = GameObject.Find("CameraOrto").transform;
		preto = GameObject.Find("CoolDown");

		coolDownTime = CharacterStats.coolDown;

		// With no items the slot stays switched off, "Dinheiro" moves to x = 6.3 and this slot
		// shifts 1.3 units right.
		if(CharacterStats.numeroItems == 0){
			GetComponent<ItemSuporte>().enabled = false;
			Vector3 dinheiroPosition = GameObject.Find("Dinheiro").transform.localPosition;
			dinheiroPosition.x = 6.3f;
			GameObject.Find("Dinheiro").transform.localPosition = dinheiroPosition;

			Vector3 localPosition = transform.localPosition;
			localPosition.x += 1.3f;
			transform.localPosition = localPosition;
		}
		// The HUD icon is found by name, so tipoItems must match a scene object's name exactly.
		GameObject.Find(CharacterStats.tipoItems).renderer.enabled = true;
	}

	public void Update () {
		if(coolDown){
			Vector3 scale = preto.transform.localScale;
			// The bar starts at 12.1 and loses 0.2 × coolDownTime per second. With coolDownTime 5
			// that is 1 unit per second, so the cooldown lasts 12.1 seconds, and a larger value
			// shortens it.
			scale.y -= Time.deltaTime * 0.2f * coolDownTime;
			preto.transform.localScale = scale;
			// The bar is clamped to zero before the flag clears, so it never shows a negative
			// height.
			if(preto.transform.localScale.y < 0){
				scale = preto.transform.localScale;
				scale.y = 0;
				preto.transform.localScale = scale;
				coolDown = false;
			}
		}

		if( !coolDown && Input.GetKeyDown(Controles.itemExtra))
			UseItem();
	}

	public void UseItem () {
		if(GameObject.FindWithTag("Player") != null){
			// The int overload of Range excludes its upper bound, so randomNum is 0 to 4. It is
			// rolled on every use, even when the item is not "InterrogacaoHUD".
			randomNum = UnityEngine.Random.Range(0, 5);

			// While the player is stopped, UseItem returns before the cooldown or the item count
			// changes.
			if(PlayerController.stop)
				return;

			coolDownTime = CharacterStats.coolDown;
			Vector3 scale = preto.transform.localScale;
			scale.y = 12.1f;
			preto.transform.localScale = scale;
			coolDown = true;

			// A bomb, or a roll of 0 on the question-mark item, spawns object1 17 units along z
			// from the camera.
			if( CharacterStats.tipoItems == "BombaHUD" || (CharacterStats.tipoItems == "InterrogacaoHUD" && randomNum == 0) ){
				thisObject = (GameObject)Instantiate( object1, cameraOrto.position + new Vector3 (0,0, 17), Quaternion.Euler(Vector3.zero));
			}
			
			if(CharacterStats.tipoItems == "VidaRefillHUD" || (CharacterStats.tipoItems == "InterrogacaoHUD" && randomNum == 1) ){
				// Power-ups appear 2 units from the player on the side given by the sign of
				// gravidade: above at positive gravity, below at negative.
				thisObject = (GameObject)Instantiate( object2, GameObject.FindWithTag("Player").transform.position + new Vector3 (0, Mathf.Sign(PlayerController.gravidade) * 2), Quaternion.Euler(Vector3.zero));
				(thisObject.GetComponent(typeof(PowerUp)) as PowerUp).deltaY = 1;
			}

			if (CharacterStats.tipoItems == "InterrogacaoHUD" && randomNum == 2){
				thisObject = (GameObject)Instantiate( object4, GameObject.FindWithTag("Player").transform.position + new Vector3 (0, Mathf.Sign(PlayerController.gravidade) * 2), Quaternion.Euler(Vector3.zero));	
				(thisObject.GetComponent(typeof(PowerUp)) as PowerUp).deltaY = 1;
			}

			if (CharacterStats.tipoItems == "InterrogacaoHUD" && randomNum == 3){
				thisObject = (GameObject)Instantiate( object5, GameObject.FindWithTag("Player").transform.position + new Vector3 (0, Mathf.Sign(PlayerController.gravidade) * 2), Quaternion.Euler(Vector3.zero));
				(thisObject.GetComponent(typeof(PowerUp)) as PowerUp).deltaY = 1;
			}

			if (CharacterStats.tipoItems == "InterrogacaoHUD" && randomNum == 4){
				thisObject = (GameObject)Instantiate( object6, GameObject.FindWithTag("Player").transform.position + new Vector3 (0, Mathf.Sign(PlayerController.gravidade) * 2), Quaternion.Euler(Vector3.zero));
			}

			// Using the last item disables this component, so Update stops listening for the key.
			CharacterStats.numeroItems -= 1; 
			if(CharacterStats.numeroItems == 0)
				GetComponent<ItemSuporte>().enabled = false;

			if(GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("Player").name == "Moto"){
				// Parenting keeps the spawned object moving along with the player.
				thisObject.transform.parent = GameObject.FindWithTag("Player").transform;

				if(thisObject.name == "ChuvaBala(Clone)"){
					// "ChuvaBala(Clone)" goes under the camera instead, and its first 14 bullets
					// get poder 1.
					thisObject.transform.parent = GameObject.Find("CameraOrto").transform;

					for(i = 0; i < 14; i++)
						((thisObject.transform.GetChild(0).transform.GetChild(i).GetComponent(typeof(Bala)) as Bala)).poder = 1;
				}
			}
		}
	} 
}
