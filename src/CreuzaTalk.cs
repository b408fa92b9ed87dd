/*
 * Lets the player trigger a scene change by touching this object and pushing up. Contact moves
 * balaoMenu 1.75 units above the player, parents it to the player and sets comprando. Leaving
 * moves it 30 units up, unparents it and clears comprando. Buy sets delay first, and nothing here
 * clears it, so Buy starts at most once per instance. Buy freezes the player, fades fadeOut in,
 * activates cameraBack and fades fadeOut out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CreuzaTalk : MonoBehaviour {
	[HideInInspector] public GameObject player;
	public Transform balaoMenu;
	public SpriteRenderer fadeOut;
	public GameObject cameraBack;

	[HideInInspector] public int i = 0;
	[HideInInspector] public bool comprando = false;
	[HideInInspector] public bool delay = false;

	public void OnCollisionEnter (Collision hit) {
		if(hit.gameObject.tag == "Player")
		{
			balaoMenu.position = hit.gameObject.transform.position + new Vector3(0,1.75f,0);
			balaoMenu.transform.parent = hit.gameObject.transform;
			comprando = true;
		}
	}

	public void OnCollisionExit (Collision hit) {
		if(hit.gameObject.tag == "Player")
		{
			balaoMenu.position = hit.gameObject.transform.position + new Vector3(0,30,0);
			balaoMenu.transform.parent = null;
			comprando = false;
		}
	}

	public void Update () {
		// The negated test is true only when the vertical axis is above 0.6. For example, 0.7
		// starts Buy and 0.6 does not.
		if(!delay && comprando && !(Input.GetAxis("Vertical") <= 0.6f))
			StartCoroutine(Buy());
	}


	public IEnumerator Buy () {

		delay = true;

		player = GameObject.FindWithTag("Player");

		player.GetComponent<PlayerController>().deltaX = 0;
		PlayerController.stop = true;
		player.collider.enabled = false;
		player.GetComponent<ChangeCharacter>().cantChange = true;
		AimControl.canShoot = false;

		fadeOut.gameObject.layer = 18;

		for (i = 0; i < 4; i++)
		{
			yield return new WaitForSeconds(0.2f);
			
			Color color = fadeOut.color;
			color.a += 0.25f;
			fadeOut.color = color;
		}

		yield return new WaitForSeconds(0.2f);

		// cameraBack turns on only between the two fades, after alpha has risen by 1 in total.
		cameraBack.SetActive(true);

		fadeOut.gameObject.layer = 13;

		for (i = 0; i < 4; i++)
		{
			yield return new WaitForSeconds(0.2f);
			
			Color color = fadeOut.color;
			color.a -= 0.25f;
			fadeOut.color = color;
		}

	}
}
