/*
 * Refreshes the HUD portraits every 0.4 s: portraits of the characters listed in
 * ChangeCharacter.characterArray are shown in a row, shadows of the remaining ones are lined up
 * further along, and a child marker is turned on for the character now playing. Faces are looked
 * up by name, built from a character name plus the suffixes Face, FaceShadow and Shadow.
 */
using UnityEngine;

[System.Serializable]
public class HUDController : MonoBehaviour {

	public GameObject currentFace;
	[HideInInspector]public GameObject player;
	
	public System.Collections.Generic.List<GameObject> allFaces;
	
	public float f;
	
	public float shadowCount;
	
	public HUDController() {
		allFaces = new System.Collections.Generic.List<GameObject>();
	}
	
	public virtual void Start() {
		allFaces.Add(GameObject.Find("AfonsoFace"));
		allFaces.Add(GameObject.Find("DidiFace"));
		allFaces.Add(GameObject.Find("BetoFace"));
		
		InvokeRepeating("CheckFaces", 0.1f, 0.4f);
	}
	
	public virtual void CheckFaces() {
		
		// If any of the three faces is missing the refresh stops, after hiding those before it.
		for(f = 0; f<3; f++) {
		
			if(allFaces[(int)f] == null)
				return;
		
			allFaces[(int)f].renderer.enabled = false;
		}
		
		for(f = 0; f<ChangeCharacter.characterArray.Count; f++) {
		
			currentFace = GameObject.Find(ChangeCharacter.characterArray[(int)f].name+"Face");
			currentFace.renderer.enabled = true;
			// Listed characters sit one unit apart from x = -5.5, so two entries land at -5.5 and
			// -4.5.
			currentFace.transform.localPosition = new Vector3(-5.5f + f, currentFace.transform.localPosition.y, currentFace.transform.localPosition.z);
			
			currentFace = GameObject.Find(ChangeCharacter.characterArray[(int)f].name+"FaceShadow");
			currentFace.renderer.enabled = true;
			currentFace.transform.localPosition = new Vector3(-5.5f + f, currentFace.transform.localPosition.y, currentFace.transform.localPosition.z);
			
		}
		
		// Starting at -1 places the first hidden face's shadow at -3.5 and the next at -4.5.
		shadowCount = -1;
		for(f = 0; f<allFaces.Count; f++) {
			
			currentFace = GameObject.Find(allFaces[(int)f].name+"Shadow");
			
			if(!allFaces[(int)f].renderer.enabled) {
				
				shadowCount += 1;
				
				currentFace.transform.localPosition = new Vector3(-3.5f - shadowCount, currentFace.transform.localPosition.y, currentFace.transform.localPosition.z);
				
			}
			
		}
		
		if(GameObject.FindWithTag("Player") != null && GameObject.FindWithTag("Player").name != "CharacterBegin(Clone)") {
			
			GameObject.Find("AfonsoFace").transform.GetChild(0).gameObject.SetActive(false);
			GameObject.Find("BetoFace").transform.GetChild(0).gameObject.SetActive(false);
			GameObject.Find("DidiFace").transform.GetChild(0).gameObject.SetActive(false);
			
			// When RoboMontaria is the player, the marker goes to the rider taken from its
			// controller.
			if(GameObject.FindWithTag("Player").name != "RoboMontaria")
				player = GameObject.FindWithTag("Player");
			
			else
				player = (GameObject.FindWithTag("Player").GetComponent("RoboMontariaController") as RoboMontariaController).player;
			
				
				
			if(GameObject.Find(player.name+"Face") != null)
				GameObject.Find(player.name+"Face").transform.GetChild(0).gameObject.SetActive(true);
			
		} /// Player
		
		
	}
	
}
