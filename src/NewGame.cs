/*
 * Plays characterOut and sets lifes to 2, then after 3 s stores umHomem in CharacterStats as 0 or
 * 1 and loads ChooseCharacter.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NewGame : MonoBehaviour
{
	public AnimationClip characterOut;
	public GameObject animationObj;
	public bool umHomem;

	public virtual IEnumerator Start ()
	{
		animationObj.animation.clip = characterOut;
		animationObj.animation.Play ();
		CharacterStats.lifes = 2;
		yield return new WaitForSeconds(3);
		CharacterStats.umHomem = 0;
		if (umHomem) {
			CharacterStats.umHomem = 1;
		}
		Application.LoadLevel ("ChooseCharacter");
	}
}
