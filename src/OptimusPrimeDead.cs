/*
 * Plays the boss death sequence. It changes one character of the shared boss password, removes the
 * boss bar and music, and slows time briefly. It then enables the level exit and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class OptimusPrimeDead : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		// Together with the next line, this swaps the character at index 4 for "1". The string
		// needs at least five characters, or Remove throws.
		CharacterStats.bossPassword = CharacterStats.bossPassword.Remove(4, 1);
		CharacterStats.bossPassword = CharacterStats.bossPassword.Insert(4, "1");
		UnityEngine.Object.Destroy(GameObject.Find("BossBar"));
		GameObject.Find("BossMusic").audio.Stop();
		Time.timeScale = 0.1f;
		MotoController.myDeltaTime = 0;
		yield return new WaitForSeconds(0.3f);
		MotoController.myDeltaTime = 0.01666666f;
		Time.timeScale = 1;
		yield return new WaitForSeconds(5);
		((SairFaseMoto) GameObject.Find("SairFase").GetComponent(typeof(SairFaseMoto))).enabled = true;
		UnityEngine.Object.Destroy(gameObject);
	}
}
