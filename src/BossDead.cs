/*
 * Plays a boss death sequence and then ends the level. Start destroys every active object on
 * layers 15, 16 and 17 with an explosion each, turns off the boss music, removes the boss bar and
 * holds a brief slow motion. It then shows the explosion particles and, if shakeCamera is set,
 * shakes CameraOrto for tempo seconds before restoring its height. Finally it enables sairFase on
 * SairFase, marks this boss in CharacterStats.bossPassword and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossDead : MonoBehaviour
{
	public GameObject particulasExplosao;
	[HideInInspector]
	public float originalCameraY;
	public bool shakeCamera;
	[HideInInspector]
	public GameObject bossMusic;
	public GameObject explosao;
	public float tempo;
	public float myNumber;
	public IEnumerator  Start ()
	{
		DestroyGameObjectsWithLayer (15);
		DestroyGameObjectsWithLayer (16);
		DestroyGameObjectsWithLayer (17);
		particulasExplosao.SetActive (false);
		if (GameObject.Find ("BossMusic") != null) {
			bossMusic = GameObject.Find ("BossMusic");
			bossMusic.SetActive (false);
		}
        Destroy(GameObject.Find("BossBar"));
        Time.timeScale = .1f;
        // At time scale 0.1, this 0.3-second wait takes about 3 real seconds.
        yield return new WaitForSeconds(.3f);
		Time.timeScale = 1;
		particulasExplosao.SetActive (true);
		if (shakeCamera) {
			originalCameraY = GameObject.Find ("CameraOrto").transform.position.y;
			((Shake)(GameObject.Find ("CameraOrto").GetComponent (typeof(Shake)))).enabled = true;
			NewCameraMovement.forceShake = true;
		}
		yield return new WaitForSeconds(tempo);
		if (shakeCamera) {
			((Shake)(GameObject.Find ("CameraOrto").GetComponent (typeof(Shake)))).enabled = false;
			Vector3 cameraPosition = GameObject.Find ("CameraOrto").transform.position;
			cameraPosition.y = originalCameraY;
			GameObject.Find ("CameraOrto").transform.position = cameraPosition;
			NewCameraMovement.forceShake = false;
		}
		((SoundCombo)(GetComponent (typeof(SoundCombo)))).enabled = false;
		((sairFase)(GameObject.Find ("SairFase").GetComponent (typeof(sairFase)))).enabled = true;
		// Replaces the character at index myNumber, truncated to int, with "1"; "0000" with
		// myNumber 2 becomes "0010". The index must lie within the string.
		CharacterStats.bossPassword = CharacterStats.bossPassword.Remove ((int)myNumber, 1);
		CharacterStats.bossPassword = CharacterStats.bossPassword.Insert ((int)myNumber, "1");
		Destroy (gameObject);
	}
	public GameObject[] DestroyGameObjectsWithLayer (int layer)
	{
		GameObject[] objs = (GameObject[])(FindObjectsOfType (typeof(GameObject)));
		List<GameObject> gameObjectsWithLayer = new List<GameObject> ();
		for (int i = 0; i < objs.Length; i++)
			if (objs [i].layer == layer) {
				Instantiate (explosao, objs [i].transform.position, Quaternion.Euler (Vector3.zero));
				Destroy (objs [i]);
			}
		if (gameObjectsWithLayer.Count == 0)
			return null;
		return null;
	}

}
