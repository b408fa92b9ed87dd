/*
 * Fills a TextMesh with a level's best time or shows that level's rank. Start takes the seconds
 * from whichever level flag is set, with a later check overwriting an earlier one and dentroFase
 * replacing all with the running Relogio clock. It then either writes the value as mm:ss or
 * compares it with the level's rank-S target and activates one rank object. A value of 3599 marks
 * a level not yet completed.
 */
using UnityEngine;

public class MostradorMelhorTempo : MonoBehaviour {
	
	[HideInInspector]
	public int totalEmSegundos;
	[HideInInspector]
	public int segundos;
	[HideInInspector]
	public int minutos;
	public bool menteDidi;
	public bool wallE;
	public bool portal;
	public bool megazord;
	public bool metalGear;
	public bool godzilla;
	public bool bender;
	public bool optimusPrime;
	
	[HideInInspector]
	public TextMesh textMesh;
	
	public bool mostrarRank;
	
	public GameObject rankS;
	public GameObject rankA;
	public GameObject rankB;
	public GameObject rankC;
	public GameObject rankD;
	
	[System.NonSerialized]
	public static int menteDidiRankS = 110;
	[System.NonSerialized]
	public static int portalRankS = 155;
	[System.NonSerialized]
	public static int wallERankS = 115;
	[System.NonSerialized]
	public static int metalGearRankS = 150;
	[System.NonSerialized]
	public static int godzillaRankS = 130;
	[System.NonSerialized]
	public static int benderRankS = 180;
	[System.NonSerialized]
	public static int megazordRankS = 220;
	[System.NonSerialized]
	public static int optimusPrimeRankS = 110;
	
	[HideInInspector]
	public int pontosProRankS;
	
	public bool dentroFase;
	
	public virtual void  Start () {
		
		textMesh = (TextMesh)this.GetComponent(typeof(TextMesh));
		
		if(menteDidi == true){
			totalEmSegundos = (int)CharacterStats.menteDidiTempo;
		}
		
		if(wallE == true){
			totalEmSegundos = (int)CharacterStats.wallETempo;
		}
		
		if(portal == true){
			totalEmSegundos = (int)CharacterStats.portalTempo;
		}
		
		if(megazord == true){
			totalEmSegundos = (int)CharacterStats.megazordTempo;
		}
		if(metalGear == true){
			totalEmSegundos = (int)CharacterStats.metalGearTempo;
		}
		if(godzilla == true){
			totalEmSegundos = (int)CharacterStats.godzillaTempo;
		}
		if(bender == true){
			totalEmSegundos = (int)CharacterStats.benderTempo;
		}
		if(optimusPrime == true){
			totalEmSegundos = (int)CharacterStats.optimusPrimeTempo;
		}
		
		if(dentroFase == true){
			
			totalEmSegundos = Relogio.minutos * 60;
			
			totalEmSegundos += Relogio.segundos;
			
		}
		
		// exibir no mostrador
		
		if(mostrarRank == false){
		
			// Integer division already floors: 125 seconds gives 2 minutes and 5 seconds, shown as
			// 02:05. With no flag set the total stays 0 and shows 00:00.
			minutos = Mathf.FloorToInt(totalEmSegundos/60);
			
			segundos = totalEmSegundos - 60 * minutos;
			
			if(minutos < 10){
				// Adding the int 0 to a string concatenates it, giving the leading zero.
				textMesh.text = 0 + minutos.ToString() + ":" ;
			}
			else{
				textMesh.text = "" + minutos.ToString() + ":";
			}
		
			if(segundos < 10){
				textMesh.text = textMesh.text + 0 + segundos.ToString();
			}
			else{
				textMesh.text = textMesh.text + segundos.ToString();
			}
			
			// se o tempo for igual a 59:59 será exibido (--:--) pois isso significa que ela
			// n foi completada ainda
			
			if(totalEmSegundos == 3599){
				textMesh.text = "--:--";
			}
		}
		
		
		// fala qual rank vc vez na fase referente
		
		if(mostrarRank == true){
			if(totalEmSegundos == 3599){
					// An uncompleted level gets no rank, and its display object is removed.
					Destroy(this.gameObject);
				}
			
			if(menteDidi == true){
				pontosProRankS = menteDidiRankS;
			}
			
			if(portal == true){
				pontosProRankS = portalRankS;
			}
			
			if(wallE == true){
				pontosProRankS = wallERankS;
			}
			
			if(metalGear == true){
				pontosProRankS = metalGearRankS;
			}
			
			if(godzilla == true){
				pontosProRankS = godzillaRankS;
			}
			
			if(bender == true){
				pontosProRankS = benderRankS;
			}
			
			if(megazord == true){
				pontosProRankS = megazordRankS;
			}
			
			if(optimusPrime == true){
				pontosProRankS = optimusPrimeRankS;
				
			}
			
				// Each grade covers a 10-second band above the target: with bender's 180, a time
				// of 195 fails S and A but is below 200, so rank B shows.
				if(totalEmSegundos <= pontosProRankS){
					rankS.SetActive(true);
					return;
				}
				
				if(totalEmSegundos < pontosProRankS + 10){
					rankA.SetActive(true);
					return;
				}
				
				if(totalEmSegundos < pontosProRankS + 20){
					rankB.SetActive(true);
					return;
				}
				
				if(totalEmSegundos < pontosProRankS + 30){
					rankC.SetActive(true);
					return;
				}
				
				// Anything 30 or more seconds over the target gets D.
				if(totalEmSegundos >= pontosProRankS + 30){
					rankD.SetActive(true);
					return;
				}
		}
	}
}
