/*
 * When umHomem is non-zero, cycles the text colour through red, yellow and blue, 0.1 seconds
 * apart, while the object runs.
 */
using UnityEngine;
using System.Collections;

public class miltonMuzode : MonoBehaviour
{
	public TextMesh myText;
	
	void Start ()
	{
		if(CharacterStats.umHomem != 0)
		{
			StartCoroutine(Piscar());
		}
	}
	
	IEnumerator Piscar ()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.1f);
			myText.color = Color.red;
			
			yield return new WaitForSeconds(0.1f);
			myText.color = Color.yellow;
			
			yield return new WaitForSeconds(0.1f);
			myText.color = Color.blue;
		}
	}
}
