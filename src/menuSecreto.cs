/*
 * After one second, raises the sprite's alpha by 0.2 five times, 0.25 seconds apart. It then
 * enables the sprite's MoveUntil component and shows menu 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class menuSecreto : MonoBehaviour
{
	public SpriteRenderer spriteR;
	
	public GameObject menu;
	
	[HideInInspector]
	public int i;
	
	IEnumerator Start ()
	{
		i = 0;
		
		yield return new WaitForSeconds(1);
		
		while(i < 5)
		{
			Color cor = spriteR.color;
			cor.a += 0.2f;
			spriteR.color = cor;
			i +=1;
			
			yield return new WaitForSeconds(0.25f);
		}
		
		((MoveUntil)spriteR.gameObject.GetComponent(typeof(MoveUntil))).enabled = true;
		
		yield return new WaitForSeconds(1.5f);
		
		menu.SetActive(true);
	}
}
