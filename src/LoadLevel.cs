/*
 * Plays a transition, then loads the scene whose name equals this GameObject's name. It starts its
 * own audio, switches off the Musica object and waits tempo seconds. It then optionally hides its
 * own renderers, shows the borders and, for a boss menu, the matching Face and Name objects, and
 * finally waits tempoBorda before loading.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class LoadLevel : MonoBehaviour
{
	public bool menuBoss;
	[HideInInspector]
	public string levelName;
	public float tempo;
	public float tempoBorda;
	public GameObject bordas;
	public bool saveMenu;
	
	public virtual IEnumerator Start()
	{
		//Music
		GetComponent<AudioSource>().Play();
		
		//Turns of the principal music
		if(GameObject.Find("Musica") != null)
			GameObject.Find("Musica").SetActive(false);
		
		levelName = gameObject.name;
		yield return new WaitForSeconds(tempo);
	
		if(saveMenu)
		{
			GetComponent<FlashRenderer>().enabled = false;
			GetComponent<Renderer>().enabled = false;
		}
		if(bordas != null)
			bordas.SetActive(true);
		
		if(menuBoss)
		{
			yield return null;
			// Looks up objects named after this one plus a suffix, so an object named X needs
			// XFace and XName in the scene.
			GameObject.Find(gameObject.name + "Face").GetComponent<Renderer>().enabled = true;
			GameObject.Find(gameObject.name + "Name").GetComponent<Renderer>().enabled = true;
			yield return new WaitForSeconds(1);
			GetComponent<Renderer>().enabled = false;
			GetComponent<FlashRenderer>().enabled = false;
		}
		
		yield return new WaitForSeconds(tempoBorda);
		
		// Load level wtih specific name
		Application.LoadLevel(levelName);
	}
} // class LoadLevel
