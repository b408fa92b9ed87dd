using System;
using UnityEngine;

[Serializable]
public class RotateBack : MonoBehaviour
{
	
	[HideInInspector] public Vector3 vetor;
	[HideInInspector] public float velocidade;
	
	public virtual void Start()
	{
		
		vetor = ((Rotate)transform.parent.GetComponent(typeof(Rotate))).vetor;
		velocidade = ((Rotate)transform.parent.GetComponent(typeof(Rotate))).velocidade;
		
	}
	
	public virtual void Update()
	{
		
		// Uses the parent Rotate values read once in Start, so later changes to them are not
		// followed.
		// Undoes exactly the parent's turn, which happens only at normal time scale.
		if (Time.timeScale == 1f)
			transform.eulerAngles = transform.eulerAngles - vetor * velocidade * PlayerController.myDeltaTime * 100;
		
	}
	
}
