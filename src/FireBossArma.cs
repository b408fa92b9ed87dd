/*
 * On disable, moves "ArmaDestroy(Clone)" under this object's parent, marks the FireBoss four
 * levels up as armaDestroyed, and shifts the parent's texture offset.
 */
using UnityEngine;

[System.Serializable]
public class FireBossArma : MonoBehaviour {
	
	public virtual void OnDisable() {
		GameObject.Find("ArmaDestroy(Clone)").transform.parent = transform.parent;
		((FireBoss)transform.parent.parent.parent.parent.GetComponent(typeof(FireBoss))).armaDestroyed = true;
		transform.parent.gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.6666667f, 0));
	}
}
