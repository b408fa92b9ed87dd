/*
 * A serializable MonoBehaviour whose Start and Update hooks are empty.
 */
using UnityEngine;
[System.Serializable]
public class BackGroundFase1 : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
