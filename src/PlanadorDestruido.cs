/*
 * Handles the glider's fall and the scripted sequence after it lands. On start it looks up scene
 * objects by name, destroys a kill box, and removes each "AranhaDrop(Clone)" with an explosion.
 * Each frame it applies falling speed and casts two rays to detect landing. On the first landing,
 * Caiu swaps in the destroyed platform, locks player input through static flags, spawns a large
 * explosion, then destroys this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlanadorDestruido : MonoBehaviour
{

	public GameObject plataforma, plataformaDestruida, betoAnimation, player, explosaoEnorme, explosao;
	[HideInInspector]
	public GameObject aranhaAtual;
	[HideInInspector]
	public bool jaCaiu;
	[HideInInspector]
	public int i;
	[HideInInspector]
	public float deltaY;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public LayerMask collisionMask;
	
	public virtual IEnumerator Start ()
	{
		betoAnimation = GameObject.Find ("BetoFase1");
		plataforma = GameObject.Find ("PlataformaPlanador");
		plataformaDestruida = GameObject.Find ("PlataformaPlanadorDestruido");
		Destroy (GameObject.Find ("KillBoxFase1"));
		// Find returns one match per call, so this loop removes one spider per frame until none
		// remain.
		while (GameObject.Find ("AranhaDrop(Clone)") != null)
		{
			Debug.Log ("achei uma aranha");
			aranhaAtual = GameObject.Find ("AranhaDrop(Clone)");
			Instantiate (explosao, aranhaAtual.transform.position, Quaternion.Euler (Vector3.zero));
			Destroy (aranhaAtual);
			yield return null;
		}
	}
	public virtual void Update ()
	{
		// deltaY is vertical speed, falling 10 units per second each second: after 0.5 s it is -5.
		deltaY += -10 * Time.deltaTime;
		i = 0;
		
		while (i < 2) {
			// One ray starts 4 units left of centre (i=0) and one 4 units right (i=1); their
			// direction follows deltaY.
			ray = new Ray (transform.position + (Vector3)new Vector2 (-4 + (i * 8), 0), (Vector3)new Vector2 (0, deltaY));
			// A landing counts only while falling and only when the hit is closer than 1.9 units.
			if (Physics.Raycast (ray, out hit, float.PositiveInfinity, collisionMask) && !(deltaY >= 0) && !(hit.distance >= 1.9f)) {
				deltaY = 0;
				Vector3 landedPosition = transform.position;
				// Snapping 1.8 above the hit keeps the next frame's ray within 1.9, so deltaY
				// keeps resetting to 0 and the glider stays put.
				landedPosition.y = hit.point.y + 1.8f;
				transform.position = landedPosition;
				// Landing is detected every frame, so jaCaiu keeps Caiu from starting more than
				// once.
				if (!jaCaiu) {
					StartCoroutine_Auto (Caiu ());
					jaCaiu = true;
				}
			}
			i++;
		}
		Vector3 position = transform.position;
		position.y += deltaY * Time.deltaTime;
		transform.position = position;
	}
	public virtual IEnumerator Caiu ()
	{
		Destroy (plataforma);
		plataformaDestruida.transform.GetChild (0).gameObject.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		
		// Controls are locked only if a "Player" object exists; the later steps run either way.
		if (GameObject.FindWithTag ("Player") != null) {
			player = GameObject.FindWithTag ("Player");
			PlayerController.stop = true;
			AimControl.canShoot = false;
			((ChangeCharacter)player.GetComponent (typeof(ChangeCharacter))).cantChange = true;
		}
		((Move)plataformaDestruida.transform.GetChild (0).GetComponent (typeof(Move))).enabled = true;
		((BoxCollider)plataformaDestruida.transform.GetChild (0).GetComponent (typeof(BoxCollider))).enabled = false;
		yield return new WaitForSeconds (1);
		((SoundCombo)GetComponent (typeof(SoundCombo))).enabled = false;
		yield return new WaitForSeconds (1);
		Instantiate (explosaoEnorme, new Vector3 (171, -6, 0), Quaternion.Euler (Vector3.zero));
		yield return new WaitForSeconds (1.7f);
		betoAnimation.transform.GetChild (0).gameObject.SetActive (true);
		Destroy (gameObject);
	}
}
