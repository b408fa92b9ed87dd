/*
 * Runs the opening motorbike sequence. When a checkpoint has been reached, Start skips the
 * sequence and hands the camera, borders and HUD to their usual scripts. Otherwise Start locks the
 * player and, after 4.3 s, swaps this object's renderer for AfonsoCavaloDePau's. OnTriggerEnter
 * then throws the rider off and sets checkPlayer and checkCamera. Update uses those flags to give
 * control back to the player and the camera, and each handover fires once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Fase1Moto : MonoBehaviour {

	[HideInInspector]
	public bool checkMe;
	[HideInInspector]
	public GameObject afonsoCavaloDePau;
	[HideInInspector]
	public bool checkCamera, checkPlayer;
	public float playerYPos, cameraXPos;
	public GameObject afonso, didi, beto, moto, player, camObj;
	[HideInInspector]
	public bool bateu;
	[HideInInspector]
	public float deltaY;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	public LayerMask collisionMask;

	// Use this for initialization
	public IEnumerator Start () {
		camObj = GameObject.Find("CameraOrto");
		// Only the non-player copy takes this branch. It disables the player's copy before
		// destroying itself.
		if(RealCheckPoint.checkNumber != 0 && gameObject.tag != "Player") {
			player.GetComponent<Fase1Moto>().enabled = false;
			camObj.GetComponent<Move>().enabled = false;
			camObj.GetComponent<NewCameraMovement>().enabled = true;
			GameObject.Find("BordaCima").GetComponent<Move> ().enabled = true;
			GameObject.Find("BordaCima").GetComponent<wy> ().enabled = true;
			GameObject.Find("BordaBaixo").GetComponent<Move> ().enabled = true;
			GameObject.Find("BordaBaixo").GetComponent<wy> ().enabled = true;
			yield return new WaitForSeconds(1.5f);
			GameObject.Find("HUD").GetComponent<MoveUntil>().enabled = true;
			Destroy(gameObject);
			yield break;
		}
		// Setting bateu keeps Update's falling step off for the player's copy.
		if(gameObject.tag == "Player" && RealCheckPoint.checkNumber == 0) {
			bateu = true;
			GetComponent<ChangeCharacter>().cantChange = true;
			AimControl.canShoot = false;
			PlayerController.stop = true;
			GetComponent<Fase1Moto>().enabled = false;
		}
		yield return new WaitForSeconds(4.3f);
		afonsoCavaloDePau = GameObject.Find("AfonsoCavaloDePau");
		afonsoCavaloDePau.renderer.enabled = true;
		renderer.enabled = false;
		checkMe = true;
	}
	
	// Update is called once per frame
	public void Update () {
		if(!bateu) {
			// Falling speed grows by 6 units per second every second, and the ray points along the
			// current velocity. When the object is falling and ground is less than 1 unit away, it
			// is placed 0.9 above the hit point and stops.
			deltaY += -6*Time.deltaTime;
			ray = new Ray(transform.position, new Vector2(0, deltaY));
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask)) {
				if(deltaY < 0 && hit.distance < 1) {
					deltaY = 0;
					transform.position = new Vector3(transform.position.x, hit.point.y + .9f, transform.position.z);
				}
			}
			transform.position = new Vector3(transform.position.x, transform.position.y + deltaY*Time.deltaTime, transform.position.z);
		}
		// checkPlayer is set only at the end of OnTriggerEnter and is cleared here. So the player
		// is moved to the rider's x and 0.2 above the rider's y just once.
		if(afonso.transform.position.y < playerYPos && checkPlayer) {
			AimControl.canShoot = true;
			PlayerController.stop = false;
			player.transform.position = new Vector3(afonso.transform.position.x, player.transform.position.y, player.transform.position.z);
			player.transform.position = new Vector3(player.transform.position.x, (afonso.transform.position.y+.2f), player.transform.position.z);
			afonso.SetActive(false);
			audio.Play ();
			checkPlayer = false;
		}
		// Once past 4.5 on local x, the object gets a horizontal speed of 3, and this happens
		// once.
		if(checkMe) if(transform.localPosition.x > 4.5f) {
			GetComponent<Move>().movement.x = 3;
			checkMe = false;
		}
		if(camObj.transform.position.x > cameraXPos && checkCamera){
			player.GetComponent<ChangeCharacter>().cantChange = false;
			camObj.GetComponent<Move>().enabled = false;
			camObj.GetComponent<NewCameraMovement>().enabled = true;
			GameObject.Find("HUD").GetComponent<MoveUntil>().enabled = true;
			GameObject.Find("BordaCima").GetComponent<Move> ().enabled = true;
			GameObject.Find("BordaCima").GetComponent<wy> ().enabled = true;
			GameObject.Find("BordaBaixo").GetComponent<Move> ().enabled = true;
			GameObject.Find("BordaBaixo").GetComponent<wy> ().enabled = true;
			Destroy(GameObject.Find("LevelSection0"));
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Objects on layer 9 ignore the trigger, and the collider is then disabled so the sequence
	/// runs once. The rider moves up at 3 for 0.2 s, then down at 3 for 0.2 s, then falls at 7
	/// until Update sees it below playerYPos.
	/// </summary>
	public IEnumerator OnTriggerEnter() {
		if(gameObject.layer == 9)
			yield break;
		bateu = true;
		Debug.Log("Trigger");
		afonsoCavaloDePau.renderer.enabled = false;
		collider.enabled = false;
		moto.SetActive(true);
		afonso.SetActive(true);
		afonso.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, .25f));
		yield return new WaitForSeconds(.4f);
		afonso.GetComponent<Move>().movement.y = 3;
		yield return new WaitForSeconds(.2f);
		afonso.GetComponent<Move>().movement.y = -3;
		yield return new WaitForSeconds(.2f);
		afonso.GetComponent<Move>().movement.y = -7;
		checkPlayer = true;
		checkCamera = true;
	}
}
