/*
 * Replaces the ridden robot when this driver is disabled with no life left. If the body's EnemyHit
 * life is still at least 1, roboVazio spawns with health vidaRoboVazio; otherwise roboDead spawns.
 * Either way the new object copies roboParent's x scale, keeping any mirroring.
 */
using UnityEngine;

[System.Serializable]
public class DriverJoe : MonoBehaviour {

	public GameObject roboParent;
	public GameObject roboVazio;
	public GameObject roboDead;

	public GameObject roboCorpo;
	public float vidaRoboVazio;
	
	[HideInInspector]
	public GameObject roboDeadAtual;
	[HideInInspector]
	public GameObject roboVazioAtual;

	public void Start () {
	}

	public void Update () {
	
	}

	public void OnDisable () {
		
		if((GetComponent("EnemyHit") as EnemyHit).life <= 0)
		{
			if((roboCorpo.GetComponent("EnemyHit") as EnemyHit).life >= 1)
			{
				// Destroy takes effect at the end of the frame, so roboParent's position and scale
				// are still readable below.
				Destroy(roboParent);
				
				roboVazioAtual = (GameObject)Instantiate(roboVazio, roboParent.transform.position, Quaternion.Euler(Vector3.zero));
				
				Vector3 escalaVazio = roboVazioAtual.transform.localScale;
				escalaVazio.x = roboParent.transform.localScale.x;
				roboVazioAtual.transform.localScale = escalaVazio;
				
				(roboVazioAtual.GetComponent("RoboMontariaKill") as RoboMontariaKill).health = vidaRoboVazio;
			}
			else
			{
				Destroy(roboParent);
				
				roboDeadAtual = (GameObject)Instantiate(roboDead, roboParent.transform.position, Quaternion.Euler(Vector3.zero));
				
				Vector3 escalaDead = roboDeadAtual.transform.localScale;
				escalaDead.x = roboParent.transform.localScale.x;
				roboDeadAtual.transform.localScale = escalaDead;
			}
		}
	}
}
