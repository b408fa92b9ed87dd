/*
 * With only one character left in ChangeCharacter.characterArray, camera movement and music are
 * stopped. After 1.5 seconds a life is taken, both arrays are emptied and the current level is
 * reloaded through the LoadNextLevel scene. Otherwise the player object is reactivated, a
 * character change is forced and the next character becomes invincible. This player then moves to
 * deadCharacterArray, and its collider is re-enabled before this object is destroyed.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Revive : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		if (!(Mathf.Abs(transform.position.y - GameObject.Find("CameraOrto").transform.position.y) <= 9f))
		{
			Destroy(transform.GetChild(0).gameObject);
		}
		if (ChangeCharacter.characterArray.Count == 1)
		{
			((NewCameraMovement)GameObject.Find("CameraOrto").GetComponent(typeof(NewCameraMovement))).enabled = false;
			GameObject.Find("HUD").audio.volume = 0f;
			if (GameObject.Find("BossMusic") != null)
			{
				GameObject.Find("BossMusic").audio.volume = 0f;
			}
		}
		yield return new WaitForSeconds(1.5f);
		if (ChangeCharacter.characterArray.Count == 1)
		{
			morrendo = true;
			CharacterStats.lifes--;
			yield return new WaitForSeconds(2f);
			ChangeCharacter.characterArray.RemoveAt(0);
			while (ChangeCharacter.deadCharacterArray.Count > 0)
			{
				ChangeCharacter.deadCharacterArray.RemoveAt(0);
			}
			LoadNextLevel.nextLevel = Application.loadedLevelName;
			morrendo = false;
			Application.LoadLevel("LoadNextLevel");
			Destroy(gameObject);
			yield break;
		}
		player.SetActive(true);
		PlayerController.cantDash = false;
		((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).forceChange = true;
		// Waits one frame between setting forceChange and reading nextChar.
		yield return null;
		((killPlayer)((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).nextChar.GetComponent(typeof(killPlayer))).invencible = true;
		// Only the first entry equal to player is moved, and the break ends the loop before the
		// removal shifts the indices.
		for (f = 0; f < ChangeCharacter.characterArray.Count; f += 1)
		{
			if (!(ChangeCharacter.characterArray[(int)f] != player))
			{
				ChangeCharacter.deadCharacterArray.Add(ChangeCharacter.characterArray[(int)f]);
				ChangeCharacter.characterArray.RemoveAt((int)f);
				break;
			}
		}
		yield return new WaitForSeconds(0.5f);
		player.collider.enabled = true;
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}

	public GameObject player;

	public float f;

	[NonSerialized]
	public static bool morrendo;
}
