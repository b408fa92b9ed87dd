/*
 * Destroys this object tempo seconds after each enable, or at once when tempo is zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

//Destroi explosao depois de um certo tempo
public class wy : MonoBehaviour
{
	public float tempo;
	
	virtual public void OnEnable()
	{
		if (tempo==0)
			Destroy(gameObject);
		StartCoroutine(Destruir());
	}
	
	virtual public IEnumerator Destruir()
	{
		yield return new WaitForSeconds(tempo);
		Destroy(gameObject);
	}

}
