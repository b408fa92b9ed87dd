/*
 * When it collides with an object whose layer is listed in layers and whose tag is not
 * ParedeInvisivel, it spawns explosao at the offset and destroys itself. With destruirParent, it
 * first unparents any Player-tagged sibling so the player outlives the parent, and then destroys
 * the parent.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class DestruirColisao : MonoBehaviour {
	
	public GameObject explosao;
	public Vector3 posisaoAdicionalExplosao;
	public bool destruirParent = false;
	public int[] layers;
	
	[HideInInspector]
	public int i = 0;
	
	public void OnCollisionEnter (Collision hit) {
		if(layers.Contains(hit.transform.gameObject.layer) && hit.transform.gameObject.tag != "ParedeInvisivel")
		{
			Instantiate(explosao, transform.position + posisaoAdicionalExplosao, Quaternion.Euler(Vector3.zero));
			
			if(destruirParent)
			{
				for(i = 0; i < transform.parent.GetChildCount(); i++)
				{
					if(transform.parent.GetChild(i).gameObject.tag == "Player")
					{
						transform.parent.GetChild(i).transform.parent = null;
					}
				}
				
				Destroy(transform.parent.gameObject);
			}
			
			Destroy(gameObject);
		}
	}
}
