using System.Collections;
using UnityEngine;

/// <summary>
/// Drives the enemy's attack cycle as a chain of coroutines. Each attack ends by restarting
/// NextAttack, so exactly one cycle should be running at a time.
/// </summary>
[System.Serializable]
public class ShieldJoe : MonoBehaviour
{
	public bool jumper;//Apenas no nível do Mario quando ele sobe em cima do Joe, esse bool é ativado e o Joe joga o escudo após pular
	public LayerMask collisionMask;//Possui a masmask da layer do player, para o Joe escondar seu escudo quando o player estiver em frente ao Joe
	public GameObject shield;//Escudo que será jogado
	 [HideInInspector]
	public float XoffsetValue;//valor que é somado em X na AnimTexture para passar de sprite em sprite
	 [HideInInspector]
	public float sinal;//Pega o valor positivo ou negativo do Joe, dependendo da posição em que o player esta em relação a ele
	 [HideInInspector]
	public Transform player;//Transform do player para o Joe ficar de frente ao player
	 [HideInInspector]
	public float random;//Pega um valor entre 0 e 1. 0 para escudo normal 1 para o outro escudo animado que jogar o player para cima e funciona como um boss key.
	 [HideInInspector]
	public GameObject atualShield;//instancia o escudo
	 [HideInInspector]
	public Vector2 offset;//Vector2 para conseguimos alterar o eixo X do offset da imagem do Joe.
	 [HideInInspector]
	public float offsetX;
	 [HideInInspector]
	public float i;//Auxilia nos loops
	 [HideInInspector]
	public Ray ray;//Crio o Ray que será lançado pelo Joe, para poder checar se o player esta na frente dele.
	 [HideInInspector]
	public RaycastHit hit;//Hit para saber se o Ray bateu em algo
 
	/// <summary>
	/// OnEnable runs on every re-enable, so disabling and enabling the component starts a new
	/// NextAttack chain each time.
	/// </summary>
	public virtual void  OnEnable (){//Checa quando o script é ativado - Coloca a layer 16 pois a layer 15 é utilizada quando o Joe joga o escudo
		gameObject.layer = 16;
		StartCoroutine(NextAttack());
	}
	
	/// <summary>
	/// Each sprite frame is one ninth of the texture width, so offset.x = 0.111 * n selects frame
	/// n.
	/// </summary>
	public virtual void  Start (){//Define o valor da deltaX da AnimTexture
		XoffsetValue = 0.11111111f;
	}
	
	public virtual IEnumerator  ThrowShieldJump (){
		i = 0;//Inicio do auxiliar
		offset.x = XoffsetValue;//Soma o XoffsetValue para começar a mudar a imagem do Joe para o início da animação
		renderer.material.SetTextureOffset("_MainTex",offset);//Sett o valor do offset na textura do Joe
		// The loop runs only once because i goes from 0 to 1. It advances the windup to the second
		// frame.
		while ( i < 1){//Repete o loop
			yield return new WaitForSeconds (0.2f);//Espera tantos segundos para repetir o loop, fazendo assim o spriteSheet estar sincronizado com a áudio
			offset.x = offset.x + XoffsetValue;//Soma o XoffsetValue para ele chegar na última sprite da animação
			renderer.material.SetTextureOffset("_MainTex",offset);//Sett o valor do offset na textura do Joe
			i = i + 1;//i += 1 - Auxilia no loop
		}
		// Layer 15 is kept only while the shield is out. NextAttack and the return loop restore
		// layer 16.
		gameObject.layer = 15;//Muda a layer do Joe para a 15, para o escudo não dar dano nele
		atualShield = (GameObject)Object.Instantiate(shield,transform.position,transform.rotation);//Instancia o escudo e checa em que sentido o Joe esta virado
		// The thrown shield copies the sign of the enemy's scale so it flies the same way he
		// faces.
		float direcao = Mathf.Sign(transform.localScale.x);
		Vector3 escalaShield = atualShield.transform.localScale;
		escalaShield.x = direcao;
		atualShield.transform.localScale = escalaShield;
		atualShield.transform.GetChild(0).animation.Play("ShieldThrowJump");
		yield return new WaitForSeconds (0.2f);//Espera um tempo
		offset.x = offset.x + XoffsetValue;//Soma o XoffsetValue para ele chegar na última sprite da animação de quando o Joe joga o escudo
		renderer.material.SetTextureOffset("_MainTex",offset);//Sett o valor do offset na textura do Joe
		yield return new WaitForSeconds (1.4f);
		offset.x = offset.x + XoffsetValue;//Soma o XoffsetValue para ele chegar na última sprite da animação, de quando ele recebe o escudo após pular
		renderer.material.SetTextureOffset("_MainTex",offset);//Sett o valor do offset na textura do Joe
		animation.Play("Jumping");//Faz o Joe pular
	}
	
	/// <summary>
	/// Destroying the shield here drops the reference, and the sprite moves one more frame past the
	/// jump-landing frame.
	/// </summary>
	public virtual void  GotShieldInJump (){
		Destroy(atualShield);//Destroi o escudo após o player passar por ele
		offset.x = offset.x + XoffsetValue;
		renderer.material.SetTextureOffset("_MainTex",offset);
	}
	
	public virtual IEnumerator  ThrowNormalShield (){
		offset.x = XoffsetValue;
		renderer.material.SetTextureOffset("_MainTex",offset);
		i = 0;
		while ( i < 1){
			yield return new WaitForSeconds (0.2f);
			offset.x = offset.x + XoffsetValue;
			renderer.material.SetTextureOffset("_MainTex",offset);
			i = i + 1;
		}
		gameObject.layer = 15;
		atualShield = (GameObject)Object.Instantiate(shield,transform.position,transform.rotation);
		float direcao = Mathf.Sign(transform.localScale.x);
		Vector3 escalaShield = atualShield.transform.localScale;
		escalaShield.x = direcao;
		atualShield.transform.localScale = escalaShield;
		yield return new WaitForSeconds (0.2f);
		offset.x = offset.x + XoffsetValue;
		renderer.material.SetTextureOffset("_MainTex",offset);
		yield return new WaitForSeconds (1.4f);
		i = 0;//Reseta o i
		// This steps the sprite back from the throw frame toward the start. On the second pass (i
		// == 1) the shield is removed and the layer is restored before the last frame.
		while ( i < 3){//Enquanto o loop for menor que 3
			renderer.material.SetTextureOffset("_MainTex",offset);//Define o offset
			yield return new WaitForSeconds (0.2f);//Espera os segundos
			if ( i == 1){//Se estiver na segunda sprit
				Destroy(atualShield);//Destroi o shield
				gameObject.layer = 16;//Volta a layer
			}
			offset.x = offset.x - XoffsetValue;//Diminui o valor da posição da AnimTexture 
			i = i + 1;//Auxilia no loop
		}
		StartCoroutine(NextAttack());
	}
	
	/// <summary>
	/// The enemy resets to frame 0 and layer 16, then faces the player. If the ray hits the player
	/// within 6 units, he only shines and retries after 0.65 s instead of throwing.
	/// </summary>
	public virtual IEnumerator  NextAttack (){
		gameObject.layer = 16;
		offset.x = 0;
		renderer.material.SetTextureOffset("_MainTex",offset);
		yield return new WaitForSeconds (0.15f);
		CheckDir();//Checa a direção do player
		// The ray starts 0.3 below the pivot and points toward the side given by sinal.
		ray = new Ray(transform.position + new Vector3(0,-0.3f,0),new Vector2(sinal,0));//Cria e lança o Ray para checar se o player esta em frente ao Joe
		if (Physics.Raycast(ray,out hit,6,collisionMask)){//Se o Ray bateu em algo
			StartCoroutine(ShieldShine());//Efeito de brilho no escudo
			yield return new WaitForSeconds (0.65f);
			StartCoroutine(NextAttack());
			yield break;
		}
		// The int overload of Random.Range excludes the upper bound, so the value is 0 or 1. A
		// value of 1 only changes the attack when jumper is set.
		random = Random.Range(0,2);//Pega um valor entre 0 e 1
		StartCoroutine(ShieldShine());//Efeito de brilho no escudo, indicando que vai jogar o escudo
		yield return new WaitForSeconds (0.65f);
		// Direction and blocking are checked again after the shine, so the player has time to
		// react.
		CheckDir();//Checa novamente a direção  do Player. Isso é para dar um pouco de tempo para o player esquivar dos ataques do Joe (Regra do super meat boy)
		ray = new Ray(transform.position + new Vector3(0,-0.3f,0),new Vector2(sinal,0));
		Debug.DrawRay(ray.origin,ray.direction);
		if (Physics.Raycast(ray,out hit,6,collisionMask)){//Se o Ray bateu em algo
			StartCoroutine(ShieldShine());//Efeito de brilho no escudo
			yield return new WaitForSeconds (0.65f);
			StartCoroutine(NextAttack());
			yield break;
		}
		if ( random == 0){//Se o random deu 0
			StartCoroutine(ThrowNormalShield());//Joga o escudo normal
		}
		else {
			if ( jumper){
				StartCoroutine(ThrowShieldJump());//Joga o escudo e pula
			}
			else {
				StartCoroutine(ThrowNormalShield());//Joga o escudo normal
			}
		}
	}
	
	public virtual IEnumerator  ShieldShine (){
		i = 0;//Auxiliar do loop
		// 0.6667 is frame 6. Three more steps reach frames 7 and 8, and the last step snaps back
		// to frame 0.
		offset.x = 0.6666667f;//Começa o efeito de brilho
		renderer.material.SetTextureOffset("_MainTex",offset);
		yield return new WaitForSeconds (0.15f);
		while ( i < 3){
			offset.x = offset.x + XoffsetValue;//Muda o efeito de brilho para a proxima animação
			if ( i == 2){
				offset.x = 0;
			}
			renderer.material.SetTextureOffset("_MainTex",offset);
			yield return new WaitForSeconds (0.15f);
			i = i + 1;
		}
	}
	
	/// <summary>
	/// Throws if no Player has ever been found. Positive scale faces left (sinal -1); when the
	/// player is strictly to the right, the scale flips to negative and sinal becomes 1.
	/// </summary>
	public virtual void  CheckDir (){
		if ( GameObject.FindWithTag("Player") != null){
			player = GameObject.FindWithTag("Player").transform;
		}
		sinal = -1;
		float escalaX = Mathf.Abs(transform.localScale.x);//Deixa o Joe positivo, voltado para o sinal da AnimTexture
		Vector3 escala = transform.localScale;
		escala.x = escalaX;
		transform.localScale = escala;
		if ( !(player.position.x <= transform.position.x)){//Se o player estiver para direita do Joe
			sinal = 1;//O Joe ficara virado a direita 
			escalaX = -Mathf.Abs(transform.localScale.x);
			escala = transform.localScale;
			escala.x = escalaX;
			transform.localScale = escala;
		}
	}
}
