/*
 * Gives this object's audio a random pitch from 0.7 to 1.2 at start.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class RandomPitch : MonoBehaviour
{
	
	public virtual void Start()
	{
		audio.pitch = 0.7f + Random.value / 2f;
	}
}
