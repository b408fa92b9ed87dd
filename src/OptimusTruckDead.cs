/*
 * Swaps the truck phase for the robot phase. It removes the truck, waits two seconds, disables its
 * sound combo and flips the moto, then a second later places and shows the robot before destroying
 * itself.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class OptimusTruckDead : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		UnityEngine.Object.Destroy(GameObject.Find("OptimusTruckParent"));
		yield return new WaitForSeconds(2);
		((SoundCombo) GetComponent(typeof(SoundCombo))).enabled = false;
		((MotoFlip) GameObject.Find("Moto").GetComponent(typeof(MotoFlip))).flip = true;
		yield return new WaitForSeconds(1);
		// Moves the robot's parent to the camera's x, keeping its own y and z, before its first
		// child is activated.
		GameObject.Find("OptimusRobotParent").transform.position = new Vector3(GameObject.Find("CameraOrto").transform.position.x, GameObject.Find("OptimusRobotParent").transform.position.y, GameObject.Find("OptimusRobotParent").transform.position.z);
		GameObject.Find("OptimusRobotParent").transform.GetChild(0).gameObject.SetActive(true);
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public virtual void Update()
	{
	}
}
