/*
 * Resets numeroFaseFinal to 0 at start, then after half a second activates objeto and enables
 * BordaTravada on the first two children of BordasInicioDaFase.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SaveMenu : MonoBehaviour
{	
	public  GameObject objeto;
	
	
	public IEnumerator Start()
	{
		MapaFasesFinais.numeroFaseFinal = 0;
		yield return new WaitForSeconds(0.5f);
		objeto.SetActive(true); 
		((BordaTravada)GameObject.Find("BordasInicioDaFase").transform.GetChild(0).gameObject.GetComponent(typeof(BordaTravada))).enabled = true;
		((BordaTravada)GameObject.Find("BordasInicioDaFase").transform.GetChild(1).gameObject.GetComponent(typeof(BordaTravada))).enabled = true;
	}
}
