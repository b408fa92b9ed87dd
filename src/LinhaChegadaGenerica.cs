/*
 * Handles the finish line of a timed level. The first player collision stops the shared Relogio
 * clock and raises and flashes the clock display. checarRecorde then turns the time into seconds,
 * stores it in CharacterStats when it beats the record for the current scene, and shows the rank
 * display. A coroutine then fades out the HUD music and, outside OptimusLevel2, enables the
 * sairFase component.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class LinhaChegadaGenerica : MonoBehaviour
{
	public GameObject mostradorRelogio, mostradorRank;
	[HideInInspector]
	public int i;
	public GameObject recordeObj;
	[HideInInspector]
	public int totalEmSegundos;
	
	public virtual void Start()
	{
		// The else pairs with the inner if. So in OptimusLevel2 this removes the parent when time
		// trial is off and removes PlataformaFinal1 when it is on; other scenes change nothing.
		if(Application.loadedLevelName == "OptimusLevel2")
			if(!Relogio.timeTrialOn)
				Destroy(transform.parent.gameObject);
		else
			Destroy(GameObject.Find("PlataformaFinal1"));
	}

	public virtual void OnCollisionEnter(Collision hit)
	{
		if(hit.gameObject.tag == "Player")
		{
			Relogio.stop = true;
			// Turning off this collider stops later contacts from stopping the clock or saving a
			// record again.
			collider.enabled = false;
			mostradorRelogio.GetComponent<FlashRenderer>().enabled = true;
			Vector3 posicao = mostradorRelogio.transform.position;
			posicao.y = posicao.y + 0.15f;
			mostradorRelogio.transform.position = posicao;
			
			checarRecorde();
			
			StartCoroutine(checarVitoria());
		}
	}
	
	public virtual IEnumerator checarVitoria()
	{
		for(i=0;i<6;i++)
		{
			// Six steps of 0.2 over 1.2 seconds take away 1.2 of volume, which is enough to
			// silence a track that starts at full volume 1.
			GameObject.Find("HUD").audio.volume = (GameObject.Find("HUD").audio.volume)-(0.2f);
			yield return new WaitForSeconds(0.2f);
		}
		
		if(Application.loadedLevelName != "OptimusLevel2")
			GameObject.Find("SairFase").GetComponent<sairFase>().enabled = true;

	}
	
	public virtual void checarRecorde()
	{
		// For example, 2 minutes 15 seconds gives 135. A stored record is only replaced by a
		// strictly lower time, so a tie leaves recordeObj hidden.
		totalEmSegundos = Relogio.minutos * 60;
		totalEmSegundos = totalEmSegundos + Relogio.segundos;
		
		if(Application.loadedLevelName == "PortalLevel")
			if(totalEmSegundos < CharacterStats.portalTempo)
			{
				CharacterStats.portalTempo = totalEmSegundos;
				recordeObj.SetActive(true);
			}	
		if(Application.loadedLevelName == "WallELevelFinal")
			if(totalEmSegundos < CharacterStats.wallETempo)
			{
				CharacterStats.wallETempo = totalEmSegundos;
				recordeObj.SetActive(true);
			}
		if(Application.loadedLevelName == "MetalGearLevelFinal")
			if(totalEmSegundos < CharacterStats.metalGearTempo)
			{
				CharacterStats.metalGearTempo = totalEmSegundos;
				recordeObj.SetActive(true);
			}
		if(Application.loadedLevelName == "GodzillaLevel")
			if(totalEmSegundos < CharacterStats.godzillaTempo)
			{
				CharacterStats.godzillaTempo = totalEmSegundos;
				recordeObj.SetActive(true);
			}
		if(Application.loadedLevelName == "FireLevelFinal2")
			if(totalEmSegundos < CharacterStats.benderTempo)
			{
				CharacterStats.benderTempo = totalEmSegundos;
				recordeObj.SetActive(true);
			}	
		if(Application.loadedLevelName == "EletricLevelFinal")
			if(totalEmSegundos < CharacterStats.megazordTempo)
			{
				CharacterStats.megazordTempo = totalEmSegundos;
				recordeObj.SetActive(true);
			}	
		if(Application.loadedLevelName == "OptimusLevel2")
			if(totalEmSegundos < CharacterStats.optimusPrimeTempo)
			{
				CharacterStats.optimusPrimeTempo = totalEmSegundos;
				recordeObj.SetActive(true);
			}
			
			
		mostradorRank.SetActive(true);
	}

} // class LinhaChegadaGenerica
