/*
 * Removes its object at start unless liberouFaseFinal is exactly 1.
 */
using UnityEngine;

public class marcadorTorreRobótica : MonoBehaviour
{
	void Start ()
	{
		if(CharacterStats.liberouFaseFinal != 1)
		{
			Destroy(gameObject);
		}
	}
}
