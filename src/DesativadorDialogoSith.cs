/*
 * Ends the first-stage Sith dialogue on a timer. After 1.5 seconds it enables Move on both Sith
 * objects. Two seconds later it returns control to the player, re-enables the camera script,
 * activates bossTrigger and disables dialogo1. Two seconds after that it destroys both Sith
 * objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DesativadorDialogoSith : MonoBehaviour {
	
	public SithDialogoPrimeiraFase dialogo1;

	[HideInInspector] public GameObject player;
	[HideInInspector] public Transform myCamera;
	public GameObject sith1;
	public GameObject sith2;
	public GameObject thunder;
	public GameObject bossTrigger;
	public AudioClip laught;

	public IEnumerator Start () {

		player = GameObject.FindWithTag("Player");

		myCamera = GameObject.Find("CameraOrto").transform;

		yield return new WaitForSeconds(1.5f);

		(sith1.GetComponent("Move") as Move).enabled = true;
		(sith2.GetComponent("Move") as Move).enabled = true;

		yield return new WaitForSeconds(2);

		// Reverses, field by field, the player freeze that other scripts here apply.
		player.GetComponent<PlayerController>().deltaX = 0;
		PlayerController.stop = false;
		player.collider.enabled = true;
		player.GetComponent<ChangeCharacter>().cantChange = false;
		AimControl.canShoot = true;

		(myCamera.GetComponent("NewCameraMovement") as NewCameraMovement).enabled = true;

		bossTrigger.SetActive(true);

		dialogo1.enabled = false;

		yield return new WaitForSeconds(2);

		Destroy(sith1);
		Destroy(sith2);
	}
}
