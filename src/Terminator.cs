using UnityEngine;
using System.Collections;

[System.Serializable]
public class Terminator : MonoBehaviour {
	[HideInInspector]
	public GameObject balaAtual ;
	public GameObject balaComum ;
	public float velocidadeExtraBala  = 0;
	[HideInInspector]
	public Vector2 offset  = new Vector2(0,0);
	[HideInInspector]
	public float i  = 0;//contador
	[HideInInspector]
	public float i2  = 0;//contador
	[HideInInspector]
	public float  randomNum = 0;
	[HideInInspector]
	public float deltaX  = 0;	
	[HideInInspector]
	public float offsetX  = 0;
	[HideInInspector]
	public Ray ray ;
	[HideInInspector]
	public   RaycastHit hit ;					//used to hold any raycast collisions that occur
	public  LayerMask collisionMask ;			//can be used to prevent raycast hits with player
	[HideInInspector]
	public float playerX ;

	/// <summary>
	/// Resets the sprite to the first frame and starts the attack loop; every later attack is
	/// chained from here.
	/// </summary>
	public void  OnEnable (){	
		offset.x = 0;
		renderer.material.SetTextureOffset ("_MainTex", offset);
		StartCoroutine (Walk());
	}
	/// <returns>The enumerator.</returns>
	public IEnumerator  NextAttack (){
		// Random.Range with int arguments excludes the max, so randomNum is 0..29: 0-9 fires,
		// 10-19 fires crouched, 20-29 walks, each about one in three.
		randomNum = Random.Range(0,30);
		if(randomNum < 10){
			StartCoroutine (Fire());}
		else if(randomNum < 20){
			StartCoroutine (DuckandFire());}
		else {
			StartCoroutine (Walk());}

		// Each attack restarts this coroutine when it ends, so exactly one attack chain runs at a
		// time; a second StartCoroutine of an attack would run two chains in parallel.
		yield break;
	}
	/// <returns>The enumerator.</returns>
	public IEnumerator  DuckandFire (){
		if(GameObject.FindWithTag ("Player")!= null){
			// A positive x scale faces left; the next check flips it negative when the player is
			// to the right. Without a player the facing stays as it was.
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);	//faces player whe he is moving to left
			if(GameObject.FindWithTag ("Player").transform.position.x > transform.position.x){
			transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);}}	//faces player when he is to the right

			deltaX = Mathf.Sign (transform.localScale.x) * -0.3f;

			// The crouch frames sit at offsets 0.5 to 0.9, separate from the standing fire frames
			// at 0 to 0.7.
			offset.x = 0.5f;
		renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
		offset.x = 0.5f;
		renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
		yield return new WaitForSeconds (0.3f);
		offset.x = 0.8f;
		renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
		yield return new WaitForSeconds (0.1f);
		offset.x = 0.9f;
		renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
		yield return new WaitForSeconds (0.1f);
		offset.x = 0.8f;
		renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
		yield return new WaitForSeconds (0.1f);
		offset.x = 0.5f;
		renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
		
		// Integer range 1..2, so one or two bullets per attack.
		randomNum = Random.Range(1,3);
		i = 0;
		while(i < randomNum){
			//Fire
			balaAtual = Instantiate(balaComum, transform.position + new Vector3(-transform.localScale.x*0.35f,-0.40f), Quaternion.Euler( Vector3.zero) ) as GameObject;
			balaAtual.GetComponent<Move>().movement.x = -transform.localScale.x*(3.5f + velocidadeExtraBala);
			yield return new WaitForSeconds (0.1f);
			i = i + 1;}//q atack
		
		yield return new WaitForSeconds (0.4f);	//WAIT AFTER FIRE
		StartCoroutine (NextAttack());
		
	}
	/// <returns>The enumerator.</returns>
	public IEnumerator  Fire (){
		if(GameObject.FindWithTag ("Player")!= null){
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);	//faces player whe he is moving to left
			if(GameObject.FindWithTag ("Player").transform.position.x > transform.position.x){
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);}}	//faces player when he is to the right

		deltaX = Mathf.Sign (transform.localScale.x) * -0.3f;
		//play animation
		offset.x = 0;
		renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
		yield return new WaitForSeconds (0.3f);
		offset.x = 0.6f;
		renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
		yield return new WaitForSeconds (0.1f);
		offset.x = 0.7f;
		renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
		yield return new WaitForSeconds (0.1f);
		offset.x = 0.6f;
		renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
		yield return new WaitForSeconds (0.1f);
		offset.x = 0;
		renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
		
		randomNum = Random.Range(1,3);
		i = 0;
		while(i < randomNum){
			//Fire
			balaAtual = Instantiate(balaComum, transform.position + new Vector3(-transform.localScale.x*0.35f,0), Quaternion.Euler( Vector3.zero) ) as GameObject;
			balaAtual.GetComponent<Move>().movement.x = -transform.localScale.x*(3.5f + velocidadeExtraBala);
			yield return new WaitForSeconds (0.1f);
			i = i + 1;}//q atack
		
		yield return new WaitForSeconds (0.2f);	//time of the attack
		StartCoroutine (NextAttack());
		
	}
	/// <returns>The enumerator.</returns>
	public IEnumerator  Walk (){
		if(GameObject.FindWithTag ("Player")!= null){
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);	//faces player whe he is moving to left
			if(GameObject.FindWithTag ("Player").transform.position.x > transform.position.x){
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);}}	//faces player when he is to the right

		// deltaX points opposite the scale sign, matching facing: scale 1 gives deltaX -0.22, one
		// step left per 0.15 s tick.
		deltaX = Mathf.Sign (transform.localScale.x) * -0.22f;
		
		//Run
		randomNum = Random.Range(1,3);
		i = 0;
		while(i < randomNum){
			i2 = 0;
			offsetX = 0.1f;
			offset.x = 0.1f;
			renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
			while(i2 < 4){
				yield return new WaitForSeconds (0.15f);
				// Horizontal probe from one unit below the centre, length 1, in the walk
				// direction; a hit means a wall ahead.
				ray = new Ray(transform.position + new Vector3(0,-1), new Vector3(deltaX,0));
				if( Physics.Raycast(ray, out hit, 1, collisionMask)){
					//verifica se a parede, caso tenha parede na frente, troca de direcao	
					deltaX = -deltaX;
					// Flips scale together with deltaX so facing and direction stay in sync.
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
					
				}else{
					
					// Probes straight down from a point one unit ahead; no ground within 0.5 means
					// a ledge, so the boss turns instead of stepping off.
					ray = new Ray(transform.position + new Vector3(1 * Mathf.Sign(deltaX),-1), new Vector3(0,-1));
					if( Physics.Raycast(ray, out hit, 0.5f, collisionMask)){
						//walk freely
						transform.position = new Vector3 (transform.position.x+ deltaX, transform.position.y,transform.position.z);}
					else{
						
						deltaX = -deltaX;
						//mirrors the character
						transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
					}
				}
				
				//gameObject walk animation cicle
				if(offset.x > 0.25f)	//ciclo 0.1,0.2
					offsetX = -offsetX;			//up-down
				offset.x = offset.x + offsetX;
				renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
				i2 = i2 + 1;
			}
			// Reset to the first walk frame before the next cycle or attack.
			offset.x = 0.1f;
			renderer.material.SetTextureOffset ("_MainTex", offset);		//texture offset to loop
			i = i + 1;
		}	
		StartCoroutine (NextAttack());
		
	}
}
