/*
 * Quits the application as soon as this object starts.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour 
{

	void Start () 
	{
		Application.Quit();
	}

}
