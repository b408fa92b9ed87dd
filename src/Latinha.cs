/*
 * Drives a spinning can: colour flags pick a texture offset and a fall direction, Falling hands
 * motion over to the parent, which Update then drifts downward, and collisions outside layer 8
 * either land the can or destroy its parent.
 */
using UnityEngine;

[System.Serializable]
public class Latinha : MonoBehaviour
{
	public bool azul;
	public bool vermelha;
	public bool amarela;
	public Vector2 offset;
	public Vector2 fallVector;
	public bool esquerda;
	public bool direita;
	public bool fall;
	public float i;

	/// <summary>
	/// Flags are checked in order, so amarela wins if several are set; vermelha keeps whatever
	/// offset it already has.
	/// </summary>
	public void Start () {
		rigidbody.AddTorque (0,0,5000);
		if (vermelha){
			fallVector = new Vector2 (-0.7f,-1);
		}
		if (azul){
			offset = new Vector2(0.666666f,0);
			fallVector = new Vector2 (-0.7f,-1.2f);
		}
		if (amarela){
			offset = new Vector2 (0.333333f,0);
			fallVector = new Vector2 (-1.4f,-0.5f);
		}
		renderer.material.SetTextureOffset ("_MainTex", offset);
	}

	public void Update () {
		if(fall && esquerda){
			// At 4 times fallVector, vermelha drifts (-2.8, -4) units per second, and direita
			// mirrors x to give (2.8, -4).
			transform.parent.position = transform.parent.position + (Vector3)(fallVector * 4 * Time.deltaTime);
		} else if(fall && direita){
			transform.parent.position = transform.parent.position + (Vector3)((new Vector2 (-fallVector.x, fallVector.y)) * 4 * Time.deltaTime);
		}
	}

	public void Falling () {
		animation.Stop();
		// The parent takes the can's world position first, so zeroing the local offset causes no
		// visible jump.
		transform.parent.position = transform.position;
		transform.localPosition = Vector3.zero;
		fall = true;
	}

	public void OnCollisionEnter (Collision hit) {
		rigidbody.AddTorque (0,0,5000);
		if (hit.gameObject.layer != 8){
			i += 1;
			print(hit.contacts[0].normal.y);
			// Only a nearly upward contact normal counts as a landing; any other hit destroys the
			// parent, and so does the seventh landing when i starts at zero.
			if (hit.contacts[0].normal.y > 0.95f){
				fall = false;
			} else {
				Instantiate (GetComponent<EnemyHit>().myDeath,transform.position + new Vector3(0,0,-5),Quaternion.Euler( Vector3.zero ));
				Destroy (transform.parent.gameObject);
				return;
			}

			animation.Play();
			if (i > 6){
				Instantiate (GetComponent<EnemyHit>().myDeath,transform.position + new Vector3(0,0,-5),Quaternion.Euler( Vector3.zero ));
				Destroy (transform.parent.gameObject);
				return;
			}
		}
		if (hit.gameObject.layer == 9){
			Instantiate (GetComponent<EnemyHit>().myDeath,transform.position + new Vector3(0,0,-5),Quaternion.Euler( Vector3.zero ));
			Destroy (transform.parent.gameObject);
		}
	}

	public void OnBecameInvisible () {
		Destroy (transform.parent.gameObject);
	}
}
