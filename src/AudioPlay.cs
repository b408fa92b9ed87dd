/*
 * Plays this object's AudioSource whenever PlayAudio is called from elsewhere.
 */
using UnityEngine;

[System.Serializable]
public class AudioPlay : MonoBehaviour
{

    public void PlayAudio()
	{
		audio.Play();
	}
}
