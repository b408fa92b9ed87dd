/*
 * On start, drops a burst of pickups at this position. Each pickup is a coin worth 15 or, rarely,
 * a diamond worth 55 that ends the burst, and each gets a random bounce, lift and sideways push.
 */
using UnityEngine;

public class moedaDrop : MonoBehaviour
{
	[HideInInspector]
	public GameObject moedaAtual;
	
	public GameObject diamante;
	public GameObject moeda;
	
	[HideInInspector]
	public int i;
	
	void Start ()
	{	
		i = 0;
		
		// The bound is rolled again on every check, and the int form excludes the maximum, so each
		// check compares against 1, 2 or 3.
		while(i < Random.Range(1, 4))
		{
			// Range(1, 10) yields 1 to 9, so only 9 passes, giving a 1 in 9 chance of a diamond.
			if(Random.Range(1, 10) > 8)
			{
				moedaAtual = (GameObject)Instantiate(diamante, transform.position, Quaternion.Euler(Vector3.zero));
				((PowerUp)moedaAtual.GetComponent(typeof(PowerUp))).valor = 55;
				
				// Adding 10 pushes i past any bound, so the burst ends after this diamond.
				i += 10;
			}
			else
			{
				moedaAtual = (GameObject)Instantiate(moeda, transform.position, Quaternion.Euler(Vector3.zero));
				((PowerUp)moedaAtual.GetComponent(typeof(PowerUp))).valor = 15;
			}
			
			Vector3 posicao = moedaAtual.transform.position;
			posicao.z = 0;
			moedaAtual.transform.position = posicao;
			
			((PowerUp)moedaAtual.GetComponent(typeof(PowerUp))).bounce = Random.Range(2, 5);
			((PowerUp)moedaAtual.GetComponent(typeof(PowerUp))).deltaY = 4 + Random.Range(0, 5);
			
			// The sideways force is -10, 0 or 10 on x.
			moedaAtual.rigidbody.AddForce(new Vector3(Random.Range(-1, 2) * 10, 0, 0));
			
			((PowerUp)moedaAtual.GetComponent(typeof(PowerUp))).enabled = true;
			
			i++;
		}
	}
}
