/*
 * Increments timer once per second from Start onward and prints each new value.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AirTimer : MonoBehaviour {

	public int timer;
	public string timerstring;

	IEnumerator Start () {
		while(true){
			yield return new WaitForSeconds(1);
			timer++;
			print(timer);
		}
	}
}
