/*
 * Holds only the inspector number meuNumero and has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class DetectarChefeMorto : MonoBehaviour {

	public int meuNumero;

}
