/*
 * Acts as a layer-filtered breakable. A hit from a listed layer, other than a
 * ParedeInvisivel-tagged object, spawns explosao at the offset and destroys this object. With
 * destruirParent, each sibling named WallEPlataforma first has its first child unparented, if it
 * has one, so that child outlives the parent's destruction.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class DestruirWallEBox : MonoBehaviour {
	
	public GameObject explosao;
	public Vector3 posisaoAdicionalExplosao;
	public bool destruirParent = false;
	public int[] layers;
	[HideInInspector] public int i = 0;
	
	public void OnCollisionEnter (Collision hit) {
		if(layers.Contains(hit.transform.gameObject.layer) && hit.transform.gameObject.tag != "ParedeInvisivel")
		{
			Instantiate(explosao, transform.position + posisaoAdicionalExplosao, Quaternion.Euler(Vector3.zero));
			
			if(destruirParent)
			{
				for(i = 0; i < transform.parent.GetChildCount(); i++)
				{
					if(transform.parent.GetChild(i).gameObject.name == "WallEPlataforma")
					{
						if(transform.parent.GetChild(i).transform.GetChildCount() > 0)
							transform.parent.GetChild(i).transform.GetChild(0).transform.parent = null;
					}
				}
				
				Destroy(transform.parent.gameObject);
			}
			
			Destroy(gameObject);
		}
	}
}
