/*
 * Runs on a scene between levels. It clears time trial and the shared character lists. When lives
 * have dropped below zero it plays a game over sequence, resets lives and checkpoint, and returns
 * to a menu. Otherwise it shows the life count dropping by one and loads the level held in the
 * static nextLevel.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class LoadNextLevel : MonoBehaviour
{
	[NonSerialized]
	public static string nextLevel;
	public GameObject gameOver, faces, lifes;

	public virtual IEnumerator Start()
	{
		if(Relogio.timeTrialOn)
		{
			// A time trial bound for OptimusLevel2 is sent to OptimusLevel1 instead.
			if(nextLevel == "OptimusLevel2")
			{
				Relogio.timeTrialOn = false;
				nextLevel = "OptimusLevel1";
			}
		}
		
		Relogio.timeTrialOn = false;
		
		while(ChangeCharacter.characterArray.Count>0)
			ChangeCharacter.characterArray.RemoveAt(0);

		while(ChangeCharacter.deadCharacterArray.Count>0)
			ChangeCharacter.deadCharacterArray.RemoveAt(0);

		lifes = GameObject.Find("Lifes");
		faces = GameObject.Find("3Faces");

		if(CharacterStats.lifes < 0)
		{
			lifes.SetActive(false);
			faces.SetActive(false);

			yield return new WaitForSeconds(0.2f);
			// Lives are reset to 2 and the checkpoint to 0 before the menu scene loads.
			CharacterStats.lifes = 2;
			RealCheckPoint.checkNumber = 0;
			GameObject.Find("GAME OVER").audio.Play();
			lifes.GetComponent<TextMesh>().text = "X " + CharacterStats.lifes;
			
			yield return new WaitForSeconds(4f);
			
			if(CharacterStats.passouPrimeiraFase == false)
				Application.LoadLevel("MainMenu");
			else
				Application.LoadLevel("SaveGame");
			
			yield break;
		}
		else
		{	
			GameObject.Find("GAME OVER").SetActive(false);
			// Shows the count before the loss and then the current one, for example X 3 then X 2
			// when lifes is 2.
			lifes.GetComponent<TextMesh>().text = "X " + (CharacterStats.lifes+1);
			yield return new WaitForSeconds(0.7f);
			lifes.GetComponent<TextMesh>().text = "X " + CharacterStats.lifes;
			yield return new WaitForSeconds(1f);
		}
		
		Application.LoadLevel(nextLevel);
	} //IEnumerator Start()

} // class LoadNextLevel
