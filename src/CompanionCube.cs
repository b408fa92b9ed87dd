/*
 * Drives either a falling ball or a spider boss, chosen by ball. A ball waits, lines up with the
 * player, jumps to height 9 and reverses its Move's vertical direction. The boss starts an
 * animation and then cycles attacks through NextAttack. Walk and Fire each end by clearing
 * attacking and calling NextAttack again. Update slides the object horizontally whenever move is
 * set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CompanionCube : MonoBehaviour {

[HideInInspector]	public int i;
[HideInInspector]	public int randomNum;
[HideInInspector]	public float deltaX;
[HideInInspector]	public bool attacking;
[HideInInspector]	public bool move;
public	GameObject ballTrio;

public	bool ball;
public	float velocidade;
public	float minX;
public	float maxX;

public	void Defesa() {
	gameObject.layer = 16;
	}

public	void Inimigo() {
	gameObject.layer = 15;
	}

public	IEnumerator Start () {
	if(ball){
		yield return new WaitForSeconds(0.8f);
		if(GameObject.FindWithTag("Player") != null){
			Vector3 pos = transform.position;
			pos.x = GameObject.FindWithTag("Player").transform.position.x;
			transform.position = pos;
		}
		Vector3 top = transform.position;
		top.y = 9;
		transform.position = top;
		GetComponent<Move>().movement.y = GetComponent<Move>().movement.y * -1;
	}else{
		yield return new WaitForSeconds(2);

		animation.clip = animation.GetClip("Cube-Spider");
		animation.Play();
	}

}

public	IEnumerator NextAttack() {
	// A call made while attacking is set does nothing.
	if(attacking) yield break;
	animation.Stop();
	Vector3 pos = GameObject.Find("CompanionCubeAranha").transform.localPosition;
	pos.y = 0.125f;
	GameObject.Find("CompanionCubeAranha").transform.localPosition = pos;
	yield return new WaitForSeconds(0.5f);
	// The int overload excludes 4, so 0 walks, 1 jumps and 2 or 3 fire: firing is picked half the
	// time.
	randomNum = UnityEngine.Random.Range(0,4);
	if(randomNum == 0) StartCoroutine(Walk());
	else if(randomNum == 1) 	Jump();
	else if(randomNum > 1) 	StartCoroutine(Fire());


	// Walk and Fire run up to their first yield before this line, so the flag is set while they
	// run, and they clear it themselves at the end.
	attacking = true;
}

public	void OnDisable() {
	if(ball) return;
	// Only the boss removes BloqueioBoss when disabled; balls return first.
	Destroy(GameObject.Find("BloqueioBoss"));
	}

public	void Shake() {
	NewCameraMovement.shake = true;
	}

public	void Jump() {
	animation.clip = animation.GetClip("SpiderJump");
	animation.Play();
}

public	void FindPlayer() {
	Vector3 local = transform.localPosition;
	local.x = 0;
	transform.localPosition = local;
	if(GameObject.FindWithTag("Player") != null){
		Vector3 pos = transform.position;
		pos.x = GameObject.FindWithTag("Player").transform.position.x;
		transform.position = pos;
	}
	// Clearing attacking lets the next NextAttack call start an attack.
	attacking = false;
}

public	IEnumerator Walk() {
	animation.clip = animation.GetClip("SpiderWalk");
	animation.Play();

	deltaX = 1;
	if(GameObject.FindWithTag("Player") != null)
	if(GameObject.FindWithTag("Player").transform.position.x < transform.position.x) deltaX = -1;
	move = true;
	// 25 to 34 steps of 0.2 s, so a walk lasts 5 to 6.8 s and turns back once past minX or maxX.
	randomNum = UnityEngine.Random.Range(25,35);
	for(i=0; i<randomNum; i++){
		if((transform.localPosition.x < minX && deltaX < 0) || (transform.localPosition.x > maxX && deltaX > 0)) deltaX = -deltaX;
		yield return new WaitForSeconds(0.2f);
	}
	move = false;
	animation.Stop();
	attacking = false;
	StartCoroutine(NextAttack());

}

public	IEnumerator Fire() {
		animation.clip = animation.GetClip("SpiderWalk");
	animation.Play();
	
	// Fire drifts at 0.07 of the walking speed and turns back 5 units inside the walk limits.
	deltaX = 0.07f;
	if(GameObject.FindWithTag("Player") != null)
	if(GameObject.FindWithTag("Player").transform.position.x < transform.position.x) deltaX = -0.07f;

	yield return new WaitForSeconds(0.8f);
	
	move = true;
	//trio of balls
	randomNum = UnityEngine.Random.Range(5,10);
	// Spawns 5 to 9 trios at the boss's position, one every 1.4 s.
	for(i=0; i<randomNum; i++){
		if((transform.localPosition.x < minX +5 && deltaX < 0) || (transform.localPosition.x > maxX - 5 && deltaX > 0)) deltaX = -deltaX;
		Instantiate(ballTrio, transform.position, Quaternion.Euler(Vector3.zero));
		yield return new WaitForSeconds(1.4f);
	}
	move = false;
	animation.Stop();
	attacking = false;
	StartCoroutine(NextAttack());

}

public	void Update () {
	if(move){
	Vector3 pos = transform.position;
	// deltaX is the direction and scale set by Walk or Fire, and velocidade the base speed in
	// units per second.
	pos.x = transform.position.x + deltaX * velocidade * Time.deltaTime; 
	transform.position = pos;
	}
}
}
