/*
 * Coroutine driving a boss fight. It sends out evnoNo first, then keeps picking a random attacker
 * and waits until that attacker is deactivated or destroyed. Once both villains are destroyed, it
 * fades out BossMusic, darkens pretoFundo and activates nerdZord.
 */
using UnityEngine;
using System.Collections;


/*
 * 0 JOVEM
 * 1 BELTATIA
 * 2 AMBOS
 * */

[System.Serializable]
public class controladorViloes : MonoBehaviour {
	public GameObject evnoNo;
	public GameObject beltatia;
	public GameObject nerdZord;
	public SpriteRenderer pretoFundo;
	
	[HideInInspector] public int randomNum;
	[HideInInspector] public int previousRandom;
	
	public 	IEnumerator Start () {
		
		
		yield return new WaitForSeconds(5);
		
		evnoNo.SetActive(true);
		
		yield return new WaitForSeconds(1);
		
		// The null check ends the wait when the object was destroyed rather than just deactivated.
		while(evnoNo!=null && evnoNo.active)
			yield return new WaitForSeconds(1);
		
		while(true){
			
			if(evnoNo==null && beltatia==null){
				
				break;
			}
			yield return new WaitForSeconds(.3f);
			// Redraws from 0 to 2 until the roll differs from the previous one; previousRandom
			// keeps this raw roll, not the adjusted one.
			while(randomNum==previousRandom)
				randomNum = Random.Range(0,3);
			previousRandom = randomNum;
			// A double attack needs both alive; otherwise the roll drops to 0 or 1 and the checks
			// below redirect it. For example, with evnoNo destroyed, a 2 may become 0, which then
			// becomes 1.
			if( randomNum==2){
				
				if(evnoNo==null || beltatia==null){
				
					randomNum= Random.Range(0,2);
				
				}
				
			}
			if(evnoNo==null && randomNum==0)
				randomNum = 1;
			
			if(beltatia==null && randomNum==1)
				randomNum = 0;
			
			if(randomNum==0){
				
				evnoNo.SetActive(true);
				yield return new WaitForSeconds(1);
				while(evnoNo!=null && evnoNo.active)
					yield return new WaitForSeconds(1);
				
			}
			if(randomNum==1){
				
				
				beltatia.SetActive(true);
				yield return new WaitForSeconds(1);
				while(beltatia!=null && beltatia.active)
					yield return new WaitForSeconds(1);
				
			}
			
			
			if(randomNum==2){
				
				
				// The static flags are raised before activation and lowered only after both
				// objects finish.
				EvnoNo.ataqueDuplo=true;
				Beltatia.ataqueDuplo=true;
				
				beltatia.SetActive(true);
				evnoNo.SetActive(true);
				yield return new WaitForSeconds(1);
				while((beltatia!=null && beltatia.active) || (evnoNo!=null && evnoNo.active) )
					yield return new WaitForSeconds(1);
				
				
				EvnoNo.ataqueDuplo=false;
				Beltatia.ataqueDuplo=false;
				
			}
			
		}
		
		
		yield return new WaitForSeconds(4);
		// Four drops of 0.25, one second apart, take a full volume of 1 down to 0 before the music
		// stops.
		GameObject.Find("BossMusic").audio.volume = GameObject.Find("BossMusic").audio.volume - .25f;
		yield return new WaitForSeconds(1); 
		GameObject.Find("BossMusic").audio.volume = GameObject.Find("BossMusic").audio.volume - .25f;
		yield return new WaitForSeconds(1);
		GameObject.Find("BossMusic").audio.volume = GameObject.Find("BossMusic").audio.volume - .25f;
		yield return new WaitForSeconds(1);
		GameObject.Find("BossMusic").audio.volume = GameObject.Find("BossMusic").audio.volume - .25f;
		GameObject.Find("BossMusic").audio.Stop();
		
		
		
		yield return new WaitForSeconds(1);
		
		
		// Alpha steps of 0.333, 0.333 and 0.4 sum past 1, so a transparent backdrop ends fully
		// opaque.
		pretoFundo.color= new Color(pretoFundo.color.r, pretoFundo.color.g, pretoFundo.color.b, pretoFundo.color.a+.333f); 
		yield return new WaitForSeconds(.2f);
		pretoFundo.color= new Color(pretoFundo.color.r, pretoFundo.color.g, pretoFundo.color.b, pretoFundo.color.a+.333f); 
		yield return new WaitForSeconds(.2f);
		pretoFundo.color= new Color(pretoFundo.color.r, pretoFundo.color.g, pretoFundo.color.b, pretoFundo.color.a+.4f); 
		yield return new WaitForSeconds(2.0f);
		
		
		nerdZord.SetActive(true);
	}
	
	

}
