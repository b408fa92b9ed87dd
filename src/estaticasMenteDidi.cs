/*
 * At start, removes the object named Letras while creuzaLetters still holds its reset value;
 * otherwise removes this object instead.
 */
using UnityEngine;

public class estaticasMenteDidi : MonoBehaviour
{
	void Start ()
	{
		if(CharacterStats.creuzaLetters == "000000") Destroy(GameObject.Find("Letras"));
		else Destroy(gameObject);
	}
}
