/*
 * Enables the MainMenu component on this object one second after start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class chooseCharacterMenu : MonoBehaviour
{
	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds(1);
		((MainMenu)this.GetComponent(typeof(MainMenu))).enabled = true;
	}
}
