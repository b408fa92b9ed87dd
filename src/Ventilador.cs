/*
 * Animates this object's material texture offset in a repeating cycle and mirrors each phase in
 * two particle emitters and in static flags on PlayerController. OnEnable clears everything and
 * starts Esquerda, and the coroutines then chain Esquerda, EsquerdaDireita, Direita,
 * DireitaEsquerda and back through Next. They share offset, offsetX and i, and one cycle takes 142
 * steps of 0.1 s. OnDisable turns both emitters and all flags off again.
 */
using UnityEngine; using System.Collections;  [System.Serializable]
public class Ventilador : MonoBehaviour {

	public Vector2 offset = new Vector2(0,0);
	public float i;
	public float offsetX;
	public GameObject[] particleObjects;

	void OnEnable() {

		particleObjects[1].gameObject.particleSystem.emissionRate = 0;
		particleObjects[0].gameObject.particleSystem.emissionRate = 0;

		offset = new Vector2(0,0);
		// The frame step flips sign inside the wobble loops, so it is reset here before the first
		// loop.
		offsetX = 0.0769f;

		Debug.Log("Ativou");

		PlayerController.especialMov = false;
		PlayerController.especialMovEsquerda = false;
		PlayerController.especialMovDireita = false;

		StartCoroutine(Esquerda());
		
	}

	void Next() {
		StartCoroutine(Esquerda());
	}

	IEnumerator Esquerda(){

		particleObjects[0].gameObject.particleSystem.emissionRate = 10;
		Debug.Log("Esquerda");
		PlayerController.especialMov = true;
		PlayerController.especialMovEsquerda = true;

		offset.x = 0;

		// Wobbles between two frames: with offsetX at 0.0769 the offset goes 0.0769, 0, 0.0769 and
		// so on, and after 60 steps, an even count, it ends at 0 with offsetX positive again.
		for(i=0; i < 60; i++) {

			offset.x = offset.x + offsetX;
			
			renderer.material.SetTextureOffset ("_MainTex", offset);
			yield return new WaitForSeconds (.1f);

			offsetX = -offsetX;
		}

		StartCoroutine(EsquerdaDireita());

	}

	IEnumerator EsquerdaDireita() {

		particleObjects[0].gameObject.particleSystem.emissionRate = 0;
		PlayerController.especialMov = false;
		PlayerController.especialMovEsquerda = false;

		offsetX = Mathf.Abs(offsetX);
		offset.x = 0;

		// Advances 11 frames, taking offset.x from 0 to about 0.846, where Direita then wobbles.
		for(i=0; i < 11; i++) {

			offset.x = offset.x + offsetX;
			
			renderer.material.SetTextureOffset ("_MainTex", offset);
			yield return new WaitForSeconds (.1f);
			
		}

		StartCoroutine(Direita());

	}

	IEnumerator Direita() {

		particleObjects[1].gameObject.particleSystem.emissionRate = 10;
		PlayerController.especialMov = true;
		PlayerController.especialMovDireita = true;

		// Alternates the same way around 0.846, and the even count leaves offset.x there.
		for(i=0; i < 60; i++) {

			offset.x = offset.x + offsetX;
			
			renderer.material.SetTextureOffset ("_MainTex", offset);
			yield return new WaitForSeconds (.1f);

			offsetX = -offsetX;
		}

		StartCoroutine(DireitaEsquerda());

	}

	IEnumerator DireitaEsquerda() {

		particleObjects[1].gameObject.particleSystem.emissionRate = 0;
		PlayerController.especialMov = false;
		PlayerController.especialMovDireita = false;

		for(i=0; i < 11; i++) {
			
			// Every step subtracts a positive amount, walking offset.x from 0.846 back to 0 before
			// Next restarts the cycle.
			offsetX = Mathf.Abs(offsetX);

			offset.x = offset.x - offsetX;
			
			renderer.material.SetTextureOffset ("_MainTex", offset);
			yield return new WaitForSeconds (.1f);
		}

		Next();

	}

	void OnDisable() {

		particleObjects[0].gameObject.particleSystem.emissionRate = 0;
		particleObjects[1].gameObject.particleSystem.emissionRate = 0;
		PlayerController.especialMov = false;
		PlayerController.especialMovEsquerda = false;
		PlayerController.especialMovDireita = false;

	}

}
