/*
 * Watches cabecaHit.life and drives the fight's pace and ending from it. When
 * CharacterStats.umHomem is nonzero, Start first adds 80 life and zeroes the red channel of six
 * part materials. Every 0.2 s it then maps life to NerdZord.animationSpeed until life drops below
 * 1000. After that it removes the NerdZord component, shuts down effects and colliders, plays the
 * final explosions and slows time briefly. Once a player exists it freezes them, then enables
 * aposBatalha and destroys its own GameObject, all in order inside one coroutine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NerdzordCabecaCheck : MonoBehaviour
{
	public EnemyHit cabecaHit;
	public GameObject cabeca;
	public GameObject thunder;
	public GameObject corpo;
	public GameObject braco1;
	public GameObject braco2;
	public GameObject mao1;
	public GameObject mao2;
	public GameObject mao1Sprite;
	public GameObject mao2Sprite;
	public GameObject espinhos1;
	public GameObject espinhos2;
	public GameObject aposBatalha;
	public GameObject explosoesFinais;
	public Material defaultMaterial;
	[HideInInspector]
	public GameObject player;

	public virtual IEnumerator Start ()
	{
		// Sets the speed to 1 so it holds that value until the first check, 0.2 s later.
		NerdZord.animationSpeed = 1;
		if (CharacterStats.umHomem != 0) {
			// The thresholds below are absolute, so these 80 extra points mean 80 more damage
			// before each speed step and the ending are reached.
			cabecaHit.life = cabecaHit.life + 80;
			UnityEngine.Color cabecaColor;
			// Color is a struct, so it is read into a local, changed and written back; setting r
			// on the property directly would not compile.
			cabecaColor = cabeca.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			cabecaColor.r = 0;
			cabeca.GetComponent (typeof(SpriteRenderer)).renderer.material.color = cabecaColor;
			UnityEngine.Color corpoColor;
			corpoColor = corpo.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			corpoColor.r = 0;
			corpo.GetComponent (typeof(SpriteRenderer)).renderer.material.color = corpoColor;
			UnityEngine.Color braco1Color;
			braco1Color = braco1.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			braco1Color.r = 0;
			braco1.GetComponent (typeof(SpriteRenderer)).renderer.material.color = braco1Color;
			UnityEngine.Color braco2Color;
			braco2Color = braco2.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			braco2Color.r = 0;
			braco2.GetComponent (typeof(SpriteRenderer)).renderer.material.color = braco2Color;
			UnityEngine.Color mao1Color;
			mao1Color = mao1Sprite.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			mao1Color.r = 0;
			mao1Sprite.GetComponent (typeof(SpriteRenderer)).renderer.material.color = mao1Color;
			UnityEngine.Color mao2Color;
			mao2Color = mao2Sprite.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			mao2Color.r = 0;
			mao2Sprite.GetComponent (typeof(SpriteRenderer)).renderer.material.color = mao2Color;
		}
		// Speed is worked out again from scratch each pass, and the checks add up: a lower
		// threshold overwrites a higher one. For example, life 1050 passes <1100, <1080 and <1060
		// and ends at 2.2.
		while (true) {
			yield return new WaitForSeconds(0.2f);
			NerdZord.animationSpeed = 1;
			if (cabecaHit.life < 1100) {
				NerdZord.animationSpeed = 1.4f;
			}
			if (cabecaHit.life < 1080) {
				NerdZord.animationSpeed = 1.8f;
			}
			if (cabecaHit.life < 1060) {
				NerdZord.animationSpeed = 2.2f;
			}
			if (cabecaHit.life < 1040) {
				NerdZord.animationSpeed = 2.8f;
			}
			if (cabecaHit.life < 1020) {
				NerdZord.animationSpeed = 3.5f;
			}
			// The bonus is added after the ladder, so with umHomem set, life 1050 gives 2.2 + 1.5
			// = 3.7, and life of 1100 or more gives 2.5.
			if (CharacterStats.umHomem != 0) {
				NerdZord.animationSpeed += 1.5f;
			}
			// Below 1000 the NerdZord component is destroyed and the loop exits into the ending
			// sequence.
			if (cabecaHit.life < 1000) {
				Object.Destroy (GetComponent (typeof(NerdZord)) as Object);
				break;
			}
		}
		animation.Stop ();
		// P0 through P6 are looked up by scene name, so their names must match for this cleanup to
		// reach them.
		Object.Destroy (GameObject.Find ("P0"));
		Object.Destroy (GameObject.Find ("P1"));
		Object.Destroy (GameObject.Find ("P2"));
		Object.Destroy (GameObject.Find ("P3"));
		Object.Destroy (GameObject.Find ("P4"));
		Object.Destroy (GameObject.Find ("P5"));
		Object.Destroy (GameObject.Find ("P6"));
		// BossMusic must exist in the scene, because a null result from Find would throw on .audio
		// and halt the rest of the sequence.
		GameObject.Find ("BossMusic").audio.Stop ();
		Object.Destroy (thunder);
		// Colliders on cabeca, both mao sprites and both espinhos are disabled so these parts stop
		// colliding once the ending starts.
		cabeca.collider.enabled = false;
		(cabeca.GetComponent (typeof(FlashRenderer)) as FlashRenderer).enabled = true;
		(corpo.GetComponent (typeof(FlashRenderer)) as FlashRenderer).enabled = true;
		(corpo.GetComponent (typeof(Shake)) as Shake).enabled = false;
		(braco1.GetComponent (typeof(FlashRenderer)) as FlashRenderer).enabled = true;
		(braco1.GetComponent (typeof(Shake)) as Shake).enabled = false;
		(braco2.GetComponent (typeof(FlashRenderer)) as FlashRenderer).enabled = true;
		(braco2.GetComponent (typeof(Shake)) as Shake).enabled = false;
		(mao1.GetComponent (typeof(Shake)) as Shake).enabled = false;
		(mao2.GetComponent (typeof(Shake)) as Shake).enabled = false;
		(mao2Sprite.GetComponent (typeof(FlashRenderer)) as FlashRenderer).enabled = true;
		(mao2Sprite.GetComponent (typeof(Shake)) as Shake).enabled = false;
		mao2Sprite.collider.enabled = false;
		(mao1Sprite.GetComponent (typeof(FlashRenderer)) as FlashRenderer).enabled = true;
		(mao1Sprite.GetComponent (typeof(Shake)) as Shake).enabled = false;
		mao1Sprite.collider.enabled = false;
		espinhos1.collider.enabled = false;
		espinhos2.collider.enabled = false;
		explosoesFinais.SetActive (true);
		// Materials are swapped only after 0.2 s, so the FlashRenderer components enabled above
		// run on the old materials for that moment.
		yield return new WaitForSeconds(0.2f);
		(cabeca.GetComponent (typeof(SpriteRenderer)) as SpriteRenderer).material = defaultMaterial;
		(corpo.GetComponent (typeof(SpriteRenderer)) as SpriteRenderer).material = defaultMaterial;
		(braco1.GetComponent (typeof(SpriteRenderer)) as SpriteRenderer).material = defaultMaterial;
		(braco2.GetComponent (typeof(SpriteRenderer)) as SpriteRenderer).material = defaultMaterial;
		(mao1Sprite.GetComponent (typeof(SpriteRenderer)) as SpriteRenderer).material = defaultMaterial;
		(mao2Sprite.GetComponent (typeof(SpriteRenderer)) as SpriteRenderer).material = defaultMaterial;
		// The red channel is zeroed again because assigning defaultMaterial replaced the tinted
		// materials from Start.
		if (CharacterStats.umHomem != 0) {
			UnityEngine.Color cabecaColor;
			cabecaColor = cabeca.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			cabecaColor.r = 0;
			cabeca.GetComponent (typeof(SpriteRenderer)).renderer.material.color = cabecaColor;
			UnityEngine.Color corpoColor;
			corpoColor = corpo.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			corpoColor.r = 0;
			corpo.GetComponent (typeof(SpriteRenderer)).renderer.material.color = corpoColor;
			UnityEngine.Color braco1Color;
			braco1Color = braco1.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			braco1Color.r = 0;
			braco1.GetComponent (typeof(SpriteRenderer)).renderer.material.color = braco1Color;
			UnityEngine.Color braco2Color;
			braco2Color = braco2.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			braco2Color.r = 0;
			braco2.GetComponent (typeof(SpriteRenderer)).renderer.material.color = braco2Color;
			UnityEngine.Color mao1Color;
			mao1Color = mao1Sprite.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			mao1Color.r = 0;
			mao1Sprite.GetComponent (typeof(SpriteRenderer)).renderer.material.color = mao1Color;
			UnityEngine.Color mao2Color;
			mao2Color = mao2Sprite.GetComponent (typeof(SpriteRenderer)).renderer.material.color;
			mao2Color.r = 0;
			mao2Sprite.GetComponent (typeof(SpriteRenderer)).renderer.material.color = mao2Color;
		}
		// WaitForSeconds is scaled by Time.timeScale, so at 0.3 this one-second wait lasts about
		// 3.3 real seconds.
		Time.timeScale = 0.3f;
		yield return new WaitForSeconds (1);
		Time.timeScale = 1;
		(GameObject.Find ("CameraOrto").GetComponent (typeof(Shake)) as Shake).enabled = true;
		yield return new WaitForSeconds (3);
		// Polls every 0.1 s until an object tagged Player exists, with no time limit.
		while (GameObject.FindWithTag ("Player") == null) {
			yield return new WaitForSeconds(0.1f);
		}
		// Zeroes the player's deltaX, sets stop, and turns off its collider, character switching
		// and shooting before the 9 s wait.
		player = GameObject.FindWithTag ("Player");
		(player.GetComponent (typeof(PlayerController)) as PlayerController).deltaX = 0;
		PlayerController.stop = true;
		player.collider.enabled = false;
		(player.GetComponent (typeof(ChangeCharacter)) as ChangeCharacter).cantChange = true;
		AimControl.canShoot = false;
		yield return new WaitForSeconds (9);
		// PretoFundo, Audio1, ExplosoesFinais and AudioCutscene must all exist, because a null
		// from Find throws here and aposBatalha would never be enabled.
		GameObject.Find ("PretoFundo").renderer.enabled = false;
		GameObject.Find ("Audio1").audio.pitch = 0.1f;
		(GameObject.Find ("ExplosoesFinais").GetComponent (typeof(SoundCombo)) as SoundCombo).volume = 0.3f;
		GameObject.Find ("AudioCutscene").audio.Play ();
		aposBatalha.SetActive (true);
		// Destroying this GameObject also ends the coroutine.
		Object.Destroy (gameObject);
	}
}
