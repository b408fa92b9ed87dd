using UnityEngine;
using System.Collections;

[System.Serializable]
//== Resolve bugs com personagem proibida de entrar na escada, mesmo apertando CIMA/BAIXO != 0,
//pois não há colisor Trigger, mas sim um BoxCollider, fazendo a aba de entrar na escada ainda seja considerada ao apertar != 0 ===//
public class Escada : MonoBehaviour 
{
	public bool delay;
	public GameObject topo;

	virtual public void Start () 
	{
		// The ladder's second child must be the top collider.
		topo=transform.GetChild(1).gameObject; //acha o cylinder da escada
	}
	
	virtual public void Update () 
	{
		if (delay)
		StartCoroutine(Collisor()); //desliga e religa o colisor de topo da escada quando o personagem sai dela
	}
	
	virtual public IEnumerator Collisor()
	{
		// Clearing the flag first keeps Update from starting this coroutine again while it waits.
		delay=false;
		topo.collider.enabled=false;
		yield return new WaitForSeconds(0.2f); //espera o personagem sair da escada
		topo.collider.enabled=true;
	}

}
