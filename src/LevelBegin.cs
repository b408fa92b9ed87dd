using UnityEngine;
using System.Collections;

public class LevelBegin : MonoBehaviour 
{
	[System.NonSerialized]
	public static string firstChar;
	public GameObject afonso;
	public GameObject beto;
	public GameObject didi;
	public GameObject bordasInicio;
	[HideInInspector]
	public GameObject preparese;
	/// <summary>
	/// Intro order: block shooting and HUD movement, blink the prepare-se sign, place the spawn,
	/// enable the chosen character, then re-enable everything and blink again.
	/// </summary>
	public IEnumerator Start () 
	{
		afonso.GetComponent<AimControl>().enabled = false;
		didi.GetComponent<AimControl>().enabled = false;
		beto.GetComponent<AimControl>().enabled = false;//nao deixa o char atirar
		Instantiate(bordasInicio,GameObject.Find("CameraOrto").transform.position,Quaternion.Euler(Vector3.zero));
		GameObject.Find("HUD").GetComponent<MoveUntil>().enabled = false;
		GameObject.Find("HUD Direita").GetComponent<MoveUntil>().enabled = false;//desliga o move until
		//animacao preparese
		
		preparese = GameObject.Find("prepare-se");
		
		preparese.SetActive(false);
		
		yield return new WaitForSeconds(0.5f);
		
		preparese.SetActive(true);
		
		yield return new WaitForSeconds(0.4f);
		
		preparese.SetActive(false);
		
		yield return new WaitForSeconds(0.4f);
		//fim da animacao
		GameObject.Find("PlayerSpawn").transform.position = transform.position;
		//procura o char
		if(CharacterStats.firstNumber == 0)
		{
			afonso.SetActive(true);
			firstChar = "Afonso";
		}
		if(CharacterStats.firstNumber == 1)
		{
			didi.SetActive(true);
			firstChar = "Didi";
		}
		if(CharacterStats.firstNumber == 2)
		{
			beto.SetActive(true);
			firstChar = "Beto";
		}
		PlayerController.gravidade = 60;
		ChangeCharacter.firstChar = firstChar;//seta o primeiro char
		//coloca o custom characters p true
		if(firstChar == "Beto")
			beto.SetActive(true);
		if(firstChar == "Afonso")
			afonso.SetActive(true);
		if(firstChar == "Didi")
			didi.SetActive(true);
		//ativa o comecoa
		GameObject.Find(firstChar).SetActive(true);
		// Waits three frames so the first character is set up before the other found characters
		// are activated.
		yield return null;
		yield return null;
		yield return null;
		//ajeita os que sobraram
		if(CharacterStats.foundDidi == true && firstChar != "Didi")
			didi.SetActive(true);
		if(CharacterStats.foundAfonso == true && firstChar != "Afonso")
			afonso.SetActive(true);
		if(CharacterStats.foundBeto == true && firstChar != "Beto")
			beto.SetActive(true);
		//----------------
		GameObject.Find(firstChar + "Face").transform.GetChild(0).gameObject.SetActive(true);//ativa quadradinho da fase
		GameObject.Find("HUD").GetComponent<MoveUntil>().enabled = true;
		GameObject.Find("HUD Direita").GetComponent<MoveUntil>().enabled = true;//liga o move until de novo
		//prepare-se da esquerda
		preparese.SetActive(true);
		
		yield return new WaitForSeconds(0.4f);
		
		preparese.SetActive(false);
		
		yield return new WaitForSeconds(0.4f);
		
		preparese.SetActive(true);//prepare se piscando o kak
		
		yield return new WaitForSeconds(0.4f);
		//-------------------------
		afonso.GetComponent<AimControl>().enabled = true;
		didi.GetComponent<AimControl>().enabled = true;
		beto.GetComponent<AimControl>().enabled = true;
		//liberando p o player atirar
		Destroy(preparese);//destroi prepare-se
	}
}
