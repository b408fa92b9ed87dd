/*
 * Spawns one randomly chosen prefab 1 unit above itself, gives PowerUp items z 0 and deltaY 6,
 * then destroys its own object.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ObjectDrop : MonoBehaviour
{
	public List<GameObject> items = new List<GameObject>();
	[HideInInspector]
	public GameObject thisItem;

	public void Start () {
		// The integer upper bound is exclusive; an empty list makes the items[0] lookup throw.
		thisItem = (GameObject)Instantiate(items[Random.RandomRange(0,items.Count)],transform.position + (Vector3)(new Vector2(0,1)),Quaternion.Euler( Vector3.zero ));
		if (thisItem.GetComponent<PowerUp>() != null){
			Vector3 position = thisItem.transform.position;
			position.z = 0;
			thisItem.transform.position = position;
			thisItem.GetComponent<PowerUp>().deltaY = 6;
		}
		Destroy (gameObject);
	}
}
