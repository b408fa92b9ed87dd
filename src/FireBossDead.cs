/*
 * Plays the boss death sequence once. It stops the boss music, removes every active object on
 * layers 15, 16 and 17 and the boss bar, runs a short slow motion and shakes the camera for six
 * seconds. It then records the win in CharacterStats.bossPassword, enables the level exit and
 * destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FireBossDead : MonoBehaviour
{
	public float originalCameraY;

	public virtual IEnumerator Start()
	{
		GameObject.Find("BossMusic").audio.Stop();
		DestroyGameObjectsWithLayer(15);
		DestroyGameObjectsWithLayer(16);
		DestroyGameObjectsWithLayer(17);
		UnityEngine.Object.Destroy(GameObject.Find("FireBossBar"));
		// At a time scale of 0.1, the 0.3-second wait lasts about 3 real seconds.
		Time.timeScale = 0.1f;
		yield return new WaitForSeconds(0.3f);
		Time.timeScale = 1f;
		originalCameraY = GameObject.Find("CameraOrto").transform.position.y;
		((Shake)GameObject.Find("CameraOrto").GetComponent(typeof(Shake))).enabled = true;
		NewCameraMovement.forceShake = true;
		yield return new WaitForSeconds(6);
		((Shake)GameObject.Find("CameraOrto").GetComponent(typeof(Shake))).enabled = false;
		GameObject.Find("CameraOrto").transform.position = new Vector3(GameObject.Find("CameraOrto").transform.position.x, originalCameraY, GameObject.Find("CameraOrto").transform.position.z);
		NewCameraMovement.forceShake = false;
		// Replaces the character at index 2 with '1'; the password must be at least three
		// characters long or Remove throws.
		CharacterStats.bossPassword = CharacterStats.bossPassword.Remove(2, 1);
		CharacterStats.bossPassword = CharacterStats.bossPassword.Insert(2, "1");
		((sairFase)GameObject.Find("SairFase").GetComponent(typeof(sairFase))).enabled = true;
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual GameObject[] DestroyGameObjectsWithLayer(int layer)
	{
		// FindObjectsOfType returns only active objects, so inactive ones on the layer survive;
		// Destroy takes effect at the end of the frame.
		GameObject[] gameObjects = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		List<GameObject> gameObjectsWithLayer = new List<GameObject>();
		for (int i = 0; i < gameObjects.Length; i++)
		{
			if (gameObjects[i].layer == layer)
			{
				UnityEngine.Object.Destroy(gameObjects[i]);
			}
		}
		return (gameObjectsWithLayer.Count == 0) ? null : null;
	}
}
