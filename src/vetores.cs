using UnityEngine;

[System.Serializable]
public class vetores : MonoBehaviour {

	public Vector3 u;
	public Vector3 v;
	public Vector3 w;
	public Vector3 a;
	public Vector3 b;
	public Vector3 c;
	public Vector3 c2;
	public Vector3 c3;

	// Use this for initialization
	public void Start (){
		u = new UnityEngine.Vector3(1, 3, -4);
		v = new UnityEngine.Vector3(2, 1, 5);
		w = new UnityEngine.Vector3(3, -2, 6);
		// a = 2u − 3v = (2, 6, −8) − (6, 3, 15) = (−4, 3, −23).
		a = 2 * u - 3 * v;
		// b = (2, 6, −8) + (8, 4, 20) − (18, −12, 36) = (−8, 22, −24).
		b = 2 * u + 4 * v - 6 * w;
	}

	// Update is called once per frame
	public void Update (){
	}

}
