/*
 * Fires the mounted robot's gun. While the fire key is held, AimControl.canShoot allows it and no
 * delay is active, each frame spawns a bullet at the gun tip, pushes it along the facing direction
 * and starts the Delay cooldown. The arm's Shake runs while firing. It is switched off, and the
 * arm returned to its stored position, on key release or when shooting is disallowed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AimControlRobo : MonoBehaviour {
	public bool canShoot;

	public float tempoEntreTiros;

	[HideInInspector] public float tempoAtual;
	[HideInInspector] public bool delay;

	public AimControl aimCon;
	
	public GameObject braco;
	[HideInInspector] public Shake shake;
	[HideInInspector] public Vector3 bracoOriginalLocalPos;

	public GameObject balaComum;
	[HideInInspector] public GameObject balaAtual;

	[HideInInspector] public Transform pontaDaArma;
	[HideInInspector] public Ray ray;
	[HideInInspector] public RaycastHit hit;
	public LayerMask collisionMask;

	void Start () {

		canShoot=true;

		pontaDaArma=GameObject.Find("Arma"+gameObject.name).transform;

		aimCon=GetComponent<AimControl>();

		//pega a referencia do shake no braco

		shake=braco.GetComponent<Shake>();
		shake.enabled=false;

		bracoOriginalLocalPos=braco.transform.localPosition;
	}

	void Update () {
		//desliga o shake e o recuo caso esteja pausado
		if(Input.GetKeyUp(Controles.atirar) || AimControl.canShoot==false){
			shake.enabled=false;
			braco.transform.localPosition=bracoOriginalLocalPos;
		}
		
		if(Time.timeScale!=1)return;

		// A fresh key press during cooldown cancels Delay and clears the flag, so tapping can fire
		// faster than holding; this is skipped when the robot is stopped or Arma Secundaria is
		// held.
		if(Input.GetKeyDown(Controles.atirar) && delay && GetComponent<RoboMontariaController>().stop==false && !Input.GetButton("Arma Secundaria")){
			delay=false;
			StopAllCoroutines();
		}

		//funçao de atirar
		if (Input.GetKey(Controles.atirar) && delay==false && AimControl.canShoot) {
			
			shake.enabled=true;
			braco.transform.localPosition=bracoOriginalLocalPos;
			
			// Random.value lies in 0 to 1, so x jitters by -0.1 to 0 and y by -0.5 to 0.5; z is
			// zeroed next, and the force is localScale.x times 700 to 800.
			balaAtual = (GameObject)Instantiate(balaComum,pontaDaArma.position + (Vector3)new Vector2(-0.1f+Random.value/10,-0.5f+Random.value), Quaternion.Euler(Vector3.zero));
			Vector3 posicaoBala = balaAtual.transform.position;
			posicaoBala.z = 0;
			balaAtual.transform.position = posicaoBala;
			Vector3 escalaBala = balaAtual.transform.localScale;
			escalaBala.x = Mathf.Sign(transform.localScale.x);
			balaAtual.transform.localScale = escalaBala;
			balaAtual.rigidbody.AddForce(new Vector2(transform.localScale.x,0)*(700 + Random.value*100));

			delay=true;	
			StartCoroutine(Delay());
		}
	}
	
	IEnumerator Delay () {
		tempoAtual=tempoEntreTiros;
		delay = true;
		yield return new WaitForSeconds(tempoAtual/3);
		yield return new WaitForSeconds(tempoAtual/3);
		yield return new WaitForSeconds(tempoAtual/3);
		if(!Input.GetKey(Controles.atirar))shake.enabled=false;
		delay=false;
	}
}
