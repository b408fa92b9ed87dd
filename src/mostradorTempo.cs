/*
 * Writes Relogio's minutes and seconds into the TextMesh as mm:ss, padding single digits with a
 * zero; 5 and 7 give 05:07. The TextMesh is fetched on enable.
 */
using UnityEngine;
using System.Collections;

public class mostradorTempo : MonoBehaviour
{
	[HideInInspector]
	public TextMesh textMesh;

	void OnEnable ()
	{
		textMesh = (TextMesh)GetComponent(typeof(TextMesh));
	}
	
	IEnumerator Atualizar()
	{
		if(Relogio.minutos < 10) textMesh.text = "0" + Relogio.minutos.ToString() + ":";
		else textMesh.text = Relogio.minutos.ToString() + ":";
		
		if(Relogio.segundos < 10) textMesh.text += "0" + Relogio.segundos.ToString();
		else textMesh.text += Relogio.segundos.ToString();
		
		yield return null;
	}
}
