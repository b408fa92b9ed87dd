/*
 * Plays a scripted tower cutscene once from Start and then loads the SaveGame scene. It fades
 * fadeOut away, starts the Combo sound loop and the mato shake, fades the red sky in, shows the
 * tower and plays evilJingle. Then it stops the shake and Combo, flashes the thunder three times
 * with its sound, and fades fadeOut back in.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CutsceneTorre : MonoBehaviour {
	
	public int i = 0;
	public SpriteRenderer fadeOut;
	public SpriteRenderer ceuVermelho;
	public GameObject mato;
	public GameObject torre;
	public GameObject thunder;
	public AudioClip thunderAudio;
	public GameObject jovem;

	public IEnumerator Start () {
		yield return new WaitForSeconds(0.5f);

		for (i = 0; i < 4; i++)
		{
			yield return new WaitForSeconds(0.2f);
			
			Color color = fadeOut.color;
			color.a -= 0.25f;
			fadeOut.color = color;
		}

		yield return new WaitForSeconds(1);

		GameObject.Find("Combo").GetComponent<SoundRepeat>().enabled = true;

		mato.GetComponent<Shake>().enabled = true;

		yield return new WaitForSeconds(2);

		for (i = 0; i < 4; i++)
		{
			yield return new WaitForSeconds(0.2f);
			
			Color color = ceuVermelho.color;
			color.a += 0.25f;
			ceuVermelho.color = color;
		}

		torre.SetActive(true);

		yield return new WaitForSeconds(1);

		GameObject.Find("evilJingle").audio.Play();

		yield return new WaitForSeconds(7);

		mato.GetComponent<Shake>().enabled = false;

		GameObject.Find("Combo").GetComponent<SoundRepeat>().enabled = false;

		// Combo is looked up once more before it is deactivated, because Find cannot return
		// inactive objects afterwards.
		GameObject.Find("Combo").SetActive(false);

		yield return new WaitForSeconds(1);

		audio.PlayOneShot(thunderAudio);

		// Each flash is 0.1 s on and 0.1 s off, repeated for three on/off pairs.
		thunder.renderer.enabled = true;

		yield return new WaitForSeconds(0.1f);

		thunder.renderer.enabled = false;

		yield return new WaitForSeconds(0.1f);

		thunder.renderer.enabled = true;

		yield return new WaitForSeconds(0.1f);

		thunder.renderer.enabled = false;

		yield return new WaitForSeconds(0.1f);

		thunder.renderer.enabled = true;

		yield return new WaitForSeconds(0.1f);

		thunder.renderer.enabled = false;

		yield return new WaitForSeconds(1);
		

		for (i = 0; i < 4; i++)
		{
			yield return new WaitForSeconds(0.2f);
			
			Color color = fadeOut.color;
			color.a += 0.25f;
			fadeOut.color = color;
		}

		yield return new WaitForSeconds(1);

		// The flag is set before the load, so it is already 1 when SaveGame starts.
		CharacterStats.liberouFaseFinal = 1;

		Application.LoadLevel("SaveGame");
	}

	public void Update () {

	}
}
