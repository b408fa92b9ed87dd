using UnityEngine;
using System.Collections;

[System.Serializable]
//Existe a spawner e o inimigo, e os dois se movem. No inimigo existe a variável alvo, que é o "rei", ou a "SpawnPoint". Desse modo, a spawner cuida do start 
//e de si mesma quando invisível (bem como seu "inimigo alvo"), enquanto o inimigo lida com o player 
//quando visível, e principalmente, a sua destruição
public class EnemySpawner : MonoBehaviour 
{

	[HideInInspector]
	public Vector3 originalPos;
	public Quaternion originalRot;
	public bool visible;
	public Transform dad;
	public bool justGotInvisible;
	public bool appearOnce;
	public bool airLevel;
	[HideInInspector]
	public bool airLevelSeen;
	public bool vertical;
	public bool tremFaseOptimus;
	
	virtual public void Start () 
	{
		// The spawner must be a child of the enemy, here called the parent "rei". The saved
		// position and rotation are the reset point used in OnBecameInvisible.
		dad=transform.parent; //guarda pai deste script, ou seja o "rei"
		originalPos=dad.transform.position; //para voltar a posicao original
		originalRot=dad.transform.rotation;
		// If the enemy starts off-screen, the spawner detaches and the enemy is switched off until
		// the spawner is seen.
		if (!renderer.isVisible)
		{
			transform.parent=null;
			if (tremFaseOptimus)
				transform.parent=dad.gameObject.transform.parent;
			dad.gameObject.SetActive(false);
		}
	
	}
	
	//=====Ativa o inimigo quando o spawner fica visível====//
	virtual public void OnBecameVisible() //será visível quando estiver visível na perspectica da camera (renderer)
	{
		// Destroy only takes effect at the end of the frame, so the rest of this method still runs
		// this time.
		if (appearOnce)
			Destroy(gameObject);
		if (tremFaseOptimus)
			Destroy(gameObject);
		if (justGotInvisible==false && renderer.isVisible) //Fazemos isso tudo para impedir bugs quando os inimigos spawners ficam cintilando (visivel, invisivel, visivel)
		{
			if (!vertical)
				if (Mathf.Abs(GameObject.Find("CameraOrto").transform.position.x-transform.position.x)<=8) //impedindo que a renderização seja antes da câmera alcançar 
				{
					return;
				}
			dad.gameObject.SetActive(true);
			transform.parent=dad;
			if (airLevel)
			{
				GetComponent<Move>().enabled=true;
				// On air levels the enemy is parented to the camera, so it scrolls with it. The
				// spawner is then removed, so this happens only once.
				dad.transform.parent=GameObject.Find("CameraOrto").transform;
				airLevelSeen=true;
				Destroy(gameObject);
			}
		}
	}//====================================//
	
	virtual public IEnumerator OnBecameInvisible() //desativa inimigo e volta ele para a posição original
	{
		// airLevelSeen keeps an enemy already handed to the camera from being reset.
		if (!airLevelSeen && !renderer.isVisible && gameObject.active)
		{
			dad.transform.position=originalPos; //volta para posição original
			dad.transform.rotation=originalRot;
			transform.parent=null;
			if (tremFaseOptimus)
				transform.parent=dad.gameObject.transform.parent;
			dad.gameObject.SetActive(false); //desativa o pai
			justGotInvisible=true; //evitar bugs de cintilação
			// justGotInvisible blocks reactivation for 0.1 seconds, so a visible/invisible flicker
			// cannot switch the enemy straight back on.
			yield return new WaitForSeconds(0.1f);
			justGotInvisible=false;
		}
	}
}
