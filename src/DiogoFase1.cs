/*
 * Plays this object's animation the first time the player touches it, with done blocking repeats.
 * ForceChange swaps the active character: it enables diogo, shows afonsoOut at afonso's position,
 * and hides afonso. It then moves diogo and afonso to diogoSprite's position, re-enables shooting
 * after 0.3 seconds, and destroys this object. Stand, Jump and Throw each set diogoSprite's
 * material and a vertical texture offset that picks a region of the texture.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DiogoFase1 : MonoBehaviour {

	public GameObject afonso;
	public GameObject afonsoOut;
	public GameObject diogo;
	public GameObject diogoSprite;
	public bool done;
	public Material throwTex;
	public Material normalTex;

	public void OnCollisionEnter (Collision hit) {
		if(hit.gameObject.tag == "Player" && !done)
		{
			done = true;

			animation.Play();
		}
	}

	public IEnumerator ForceChange () {
		diogo.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		afonsoOut.SetActive(true);
		afonsoOut.transform.position = afonso.transform.position;
		// afonsoOut is unparented after it is placed, so it stays where it was put.
		afonsoOut.transform.parent = null;
		afonso.SetActive(false);
		diogo.SetActive(true);
		diogo.transform.position = diogoSprite.transform.position;
		afonso.transform.position = diogoSprite.transform.position;
		yield return new WaitForSeconds(0.3f);
		(diogo.GetComponent("AimControl") as AimControl).delay = false;
		AimControl.canShoot = true;
		Destroy(gameObject);
	}

	public void Stand () {
		diogoSprite.renderer.material = normalTex;
		diogoSprite.renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0.75f));
	}

	public void Jump () {
		diogoSprite.renderer.material = normalTex;
		diogoSprite.renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0.25f));
	}

	public void Throw () {
		diogoSprite.renderer.material = throwTex;
		diogoSprite.renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0.25f));
	}
}
