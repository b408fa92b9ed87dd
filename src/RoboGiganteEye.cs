/*
 * Drives one eye's attack loop as a chain of coroutines: Start waits delay seconds, then
 * NextAttack picks an action from the eye's height and open state, and after a fixed wait starts a
 * fresh NextAttack. Only one chain runs because each step starts the next one just before it ends.
 * CloseEye and OpenEye step the texture offset through three frames and switch the object's layer,
 * and Fire spawns a fireball whose horizontal speed is random.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RoboGiganteEye : MonoBehaviour {

	public GameObject fireBall;
	
	public GameObject fireBallAtual;
	
	public int fireBallRange;
	
	public float alturaLimite;
	
	public bool open;
	
	public int randInt;
	
	public float delay;
	
	public Vector2 offset;
	
	public float offsetX;
	
	public int i;
	
	public IEnumerator Start (){
		yield return new WaitForSeconds(delay);
		StartCoroutine(NextAttack());
	}
	
	public IEnumerator NextAttack (){
		// While the eye is below alturaLimite it never fires: an open eye is closed and a closed
		// one just waits and checks again.
		if(transform.position.y < alturaLimite && open){
			StartCoroutine(CloseEye());
			yield return new WaitForSeconds(0.6f);
			StartCoroutine(NextAttack());
		}
		else if(transform.position.y < alturaLimite && !open){
			yield return new WaitForSeconds(0.6f);
			StartCoroutine(NextAttack());
		}
		else if(!open){
			// Random.Range on ints leaves out the upper bound, so randInt is 0 to 9. A closed eye
			// waits 0.3 s half the time and otherwise opens and fires.
			randInt = Random.Range(0,10);
			if(randInt < 5){
				yield return new WaitForSeconds(0.3f);
				StartCoroutine(NextAttack());
			}
			else{
				StartCoroutine(OpenEye());
				// OpenEye takes three steps of 0.15 s, 0.45 s in all, so the eye is fully open,
				// with open true and layer 15, before Fire runs at 0.6 s.
				yield return new WaitForSeconds(0.6f);
				Fire();
				yield return new WaitForSeconds(1.5f);
				StartCoroutine(NextAttack());
			}
		}
		else{
			randInt = Random.Range(0,10);
			// Only randInt 9 passes, so an open eye closes one time in ten and fires the rest of
			// the time.
			if(randInt > 8){
				StartCoroutine(CloseEye());
				yield return new WaitForSeconds(0.6f);
				StartCoroutine(NextAttack());
			}
			else{
				Fire();
				yield return new WaitForSeconds(1.5f);
				StartCoroutine(NextAttack());
			}
		}
	}
	
	public IEnumerator CloseEye (){
		offsetX = 0;
		i = 0;
		// open is cleared at the start of the animation, while OpenEye sets it only at the end.
		open = false;
		gameObject.layer = 16;
		while(i<3){
			// Offsets go 0.25, 0.5, 0.75; OpenEye walks them back 0.5, 0.25, 0.
			offsetX+=0.25f;
			offset.x = offsetX;
			renderer.material.SetTextureOffset ("_MainTex", offset);
			i++;
			yield return new WaitForSeconds(0.15f);
		}
	}
	
	public IEnumerator OpenEye (){
		offsetX = 0.75f;
		i = 0;
		while(i<3){
			offsetX-=0.25f;
			offset.x = offsetX;
			renderer.material.SetTextureOffset ("_MainTex", offset);
			i++;
			yield return new WaitForSeconds(0.15f);
		}
		open = true;
		gameObject.layer = 15;
	}
	
	public void Fire (){
		fireBallAtual = (GameObject) Instantiate(fireBall, transform.position + new Vector3(0, 0, -4), Quaternion.Euler(Vector3.zero)); 
		// The spawned fireball is moved back to z = 0, so the -4 used in Instantiate does not
		// last.
		Vector3 fireBallPos = fireBallAtual.transform.position; fireBallPos.z = 0; fireBallAtual.transform.position = fireBallPos; 
		((fireBallAtual.GetComponent(typeof(Move)) as Move)).movement.x = Random.Range(0, Mathf.Abs(fireBallRange));
		// The sign of fireBallRange sets the direction. For example, -5 gives Random.Range(0, 5),
		// which is 0 to 4, and the result is negated to 0 to -4.
		if(fireBallRange<0) ((fireBallAtual.GetComponent(typeof(Move)) as Move)).movement.x = -((fireBallAtual.GetComponent(typeof(Move)) as Move)).movement.x;
	}
}
