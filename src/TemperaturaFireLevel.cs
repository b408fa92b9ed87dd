/*
 * Runs a heat timer: a bar shrinks by 2 units per second while a red overlay fades in by 0.01
 * alpha per second, and once the bar drops below 0 the fire death object is shown. A barrel
 * instance only resets the bar to 81 and the overlay to clear, then destroys itself after 1.5 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TemperaturaFireLevel : MonoBehaviour {
	[HideInInspector]
	public GameObject preto;
	public bool barril;
	public GameObject morteFogo;
	[HideInInspector]
	public GameObject tela;
	[HideInInspector]
	public SpriteRenderer cor;
	[HideInInspector]
	public float x;
	[HideInInspector]
	public float y;

	public IEnumerator Start () {
		preto = GameObject.Find("Temperatura");
		tela = GameObject.Find("TelaVermelha");
		cor = tela.GetComponent<SpriteRenderer>();
		if(GameObject.Find("MorteFogo") == null) {
			preto.transform.localScale = new Vector3(preto.transform.localScale.x, 81, preto.transform.localScale.z);
			Color color = cor.color;
			color.a = 0;
			cor.color = color;
		}
		if(barril) {
			yield return new WaitForSeconds(1.5f);
			Destroy(gameObject);
		}
	}

	public void Update () {
		if(!barril) {
			x = cor.color.a + Time.deltaTime / 100;
			Color color = cor.color;
			color.a = x;
			cor.color = color;
			// From 81 the bar empties in 40.5 s, by which time the alpha has risen by about 0.4.
			y = preto.transform.localScale.y - 2 * Time.deltaTime;
			preto.transform.localScale = new Vector3(preto.transform.localScale.x, y, preto.transform.localScale.z);
			if(preto.transform.localScale.y < 0) {
				morteFogo.SetActive(true);
				enabled = false;
			}
		}
	}
}
