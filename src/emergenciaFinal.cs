/*
 * Holds two hidden integer fields and no behaviour of its own.
 */
using UnityEngine;

public class emergenciaFinal : MonoBehaviour
{
	[HideInInspector]
	public int i;
	
	[HideInInspector]
	public int bossesMortos;
}
