using UnityEngine;
using System.Collections;

/// <summary>
/// One script drives both the head (imHead true, fires on a loop) and the body segments (imHead
/// false, only play their animation once after the delay).
/// </summary>
public class JunkSnake : MonoBehaviour
{
	
	public IEnumerator Start () 
	{
		yield return new WaitForSeconds(1.6f);
		if(imHead == false)
		{
			animation.Play();		
			yield break;
		}
		// Cycle per shot volley: 3 s idle, turn, 1 s wait, then fire; Fire runs as its own
		// coroutine so the next 3 s count starts while it is still shooting.
		while(true)
		{
			yield return new WaitForSeconds(3);
			LookPlayer();//vira pro player
			yield return new WaitForSeconds(1);//espera um pouco
			StartCoroutine(Fire());//atira
		}
	}
	public bool imHead;//eu sou a cabeça? número de tiros? quem é meu parent?
	public GameObject bala;//objeto da bala q vai atirar
	[HideInInspector]//ignora o ahuhsaha
	public GameObject balaAtual;
	public IEnumerator Fire()
	{
		// Pausing the parent's loop animation holds the whole snake still while firing; Fire must
		// reach its last line to set the speed back to 1.
		transform.parent.animation["JunkSnakeLoop"].speed = 0;//pausa o movimento
		renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0));//troca pro primeiro sprite (atirando)
		yield return new WaitForSeconds(0.2f);
		// Uses the shared field i, so Dead or another Fire running at the same time would change
		// the count.
		for(i = 0;i < numeroDeTiros;i++)//atira o numero de tiros q d tiros
		{
			yield return new WaitForSeconds(0.2f);
			balaAtual = (GameObject)Instantiate(bala, transform.position + new Vector3(0,-1,-5),Quaternion.Euler(Vector3.zero));//instantiate de bala akjshda
			// Bullet goes opposite to the sign of the x scale: scale 3 gives -3, scale -3 gives
			// +3, matching the facing set in LookPlayer.
			balaAtual.GetComponent<MovimentoSeno>().velocidadeX = Mathf.Sign(transform.localScale.x) * -3;//flipa a bala
			// Only while the head's local y is between 3.3 and 3.8 is the speed raised to 5 in the
			// same direction.
			if(transform.localPosition.y > 3.3f && transform.localPosition.y < 3.8f)
				balaAtual.GetComponent<MovimentoSeno>().velocidadeX = Mathf.Sign(transform.localScale.x) * -5;//se ele estiver descido,  atira mais rapido
		}
		yield return new WaitForSeconds(0.2f);
		renderer.material.SetTextureOffset("_MainTex",new Vector2(0.5f,0));
		transform.parent.animation["JunkSnakeLoop"].speed = 1;//da play denovo
	}
	public void LookPlayer()//olha o player
	{
		// Resets to facing 3 first, then flips to -3 only if the player is to the right; with no
		// player it stays at 3.
		var i = 3;//a escala dele (flipa pro lado da escala absoluta + alterar escala relativa depois (usar escala relativa pra modificar)
		Vector3 escala = transform.localScale;
		escala.x = i;
		transform.localScale = escala;//ajeita (usa temporários)
		if(GameObject.FindWithTag("Player") != null)
			if(GameObject.FindWithTag("Player").transform.position.x > transform.position.x)
			{
				i = -3;
				escala = transform.localScale;
				escala.x = i;
				transform.localScale = escala;
			}
	}
	
	public GameObject head;//o objeto da cabeça
	public GameObject explosao;//objeto de explosao
	//-------------------------------------------------------
	public IEnumerator StartLoop()
	{
		animation.clip = animation.GetClip("JunkSnakeLoop");
		animation.Play();
		while(true)
		{
			yield return new WaitForSeconds(0.4f);
			// Checked every 0.4 s; a destroyed head reads as null in Unity, which starts the death
			// sequence once and ends the loop.
			if(head == null)
			{
				Debug.Log("Morri");
				animation.Stop();
				StartCoroutine(Dead());
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Expects objects named JunkSnakeBody6 down to JunkSnakeBody1 to exist; colliders go off first
	/// so no segment can be hit while others explode 0.2 s apart.
	/// </summary>
	public IEnumerator Dead()
	{
		for(i = 6;i > 0;i--)
			GameObject.Find("JunkSnakeBody"+i).collider.enabled = false;
		for(i = 6;i > 0;i--)
		{
			Instantiate(explosao, GameObject.Find("JunkSnakeBody"+i).transform.position, Quaternion.Euler(Vector3.zero));//instantiate de explosao
			Destroy(GameObject.Find("JunkSnakeBody"+i));//destroi o filho
			//explosao kakadaaa
			yield return new WaitForSeconds(0.2f);
		}
		Destroy(gameObject);//se destroi akhhsias
	}
	public int numeroDeTiros;//numero de tiros qui dar
	[HideInInspector]
	public int i;//variavel i xD
}
