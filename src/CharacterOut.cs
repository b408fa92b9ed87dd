/*
 * Plays the exit of the current character and hands over to the next. For half a second it moves
 * on y at 19 units per second in the direction set by the sign of PlayerController.gravidade.
 * NextPlayer then spawns the next character's CharacterBegin object here and passes it the gravity
 * sign, that character as jogador, and that character's shield and health. Finally it destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CharacterOut : MonoBehaviour {
public	GameObject jogador;
	
public	GameObject myNextCharBegin;
public	bool stop;
public	int gravidade;

IEnumerator Start(){
	gravidade = (int)Mathf.Sign(PlayerController.gravidade);
	yield return new WaitForSeconds(0.5f);
	stop = true;
	NextPlayer();
}

void Update () {
	if(!stop){
		Vector3 pos = transform.position;
		pos.y = transform.position.y + 19 * gravidade * Time.deltaTime;
		transform.position = pos;
	}
}

public void NextPlayer(){
	myNextCharBegin = (GameObject)Instantiate(jogador.GetComponent<ChangeCharacter>().nextChar.GetComponent<ChangeCharacter>().characterBegin, transform.position, Quaternion.Euler(Vector3.zero));
	myNextCharBegin.GetComponent<CharacterBegin>().gravidade = gravidade;
	
	myNextCharBegin.GetComponent<CharacterBegin>().jogador = jogador.GetComponent<ChangeCharacter>().nextChar;
	
	myNextCharBegin.GetComponent<killPlayer>().shield = jogador.GetComponent<ChangeCharacter>().nextChar.GetComponent<killPlayer>().shield;
	myNextCharBegin.GetComponent<killPlayer>().health = jogador.GetComponent<ChangeCharacter>().nextChar.GetComponent<killPlayer>().health;
	Destroy(this.gameObject);
}
}
