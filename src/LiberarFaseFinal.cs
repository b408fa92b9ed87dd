/*
 * Sets the static final-level flag to 1 when this object starts.
 */
using UnityEngine;

public class LiberarFaseFinal : MonoBehaviour
{
	public void Start()
	{
		CharacterStats.liberouFaseFinal = 1;
	}
}
