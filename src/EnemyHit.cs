using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyHit : MonoBehaviour 
{
	
	public 	bool destroyParent;
	public float life;
	public 	GameObject myDeath;
	public 	bool respawn;
	[HideInInspector]
	public 	Shader flashShader;
	public 	Shader originalShader;
	public GameObject[] sprites;
	public 	bool deathSameScale;
	[HideInInspector]
	public GameObject atualmyDeath;
	[HideInInspector]
	public bool hit;
	[HideInInspector]
	public bool flashStart;
	[HideInInspector]
	public bool dead;
	[HideInInspector]
	public float originalLife;
	[HideInInspector]public float f;
	public bool megaSpider;
	public bool euSouSprite;
	public bool finalBoss;

	
	virtual public void Awake()
	{
		// Unity's "GUI/Text Shader" draws the sprite in one flat colour, which gives the white hit
		// flash.
		flashShader=Shader.Find("GUI/Text Shader"); //encontra o shader "flash" (que deixa o inimigo brando)
		originalLife=life; //colhe a vida orignal do inimigo
	}
	
	virtual public void OnEnable()
	{
		// Slot 0 must already exist in sprites. Death() also spawns the explosion at sprites[0],
		// so the array must never be empty.
		if (euSouSprite)
			sprites[0]=gameObject;
		hit=false; //desliga o flash
		flashStart=false; 
		dead=false; //deixa de estar morto
		// The final boss keeps its remaining life across re-enables instead of being reset.
		if (!finalBoss)
			life=originalLife;

		for(f=0;f<sprites.Length;f+=1)
			sprites[(int)f].renderer.material.shader=originalShader; //<--sai do shader flash
	}
	
	//==Só de receber dano ja vira o death. O EnemyBullet é que define o dano==//
	virtual public void Update () 
	{
		// The dead flag makes Death start only once, even though Update keeps checking life <= 0
		// while the coroutine waits.
		if (!(life>0) && dead==false)	
			StartCoroutine(Death());
		
		if (hit==true)
			StartCoroutine(Flash());
	} //====================//
	
	virtual public IEnumerator Death()
	{
		dead=true;
		yield return new WaitForSeconds(0.1f); //esperar
		
		hit=false; //desliga flash
		flashStart=false;

		//op1
		atualmyDeath=(GameObject)Instantiate(myDeath,sprites[0].transform.position,Quaternion.Euler(Vector3.zero)); //instancia explosao
		// If both flags are set, the next statement overwrites the scale, so the object's own
		// localScale is the one that stays.
		if (deathSameScale && destroyParent)
			atualmyDeath.transform.localScale=transform.parent.localScale;
		if (deathSameScale)
			atualmyDeath.transform.localScale=transform.localScale;
		//spiderBoss
		if (megaSpider)
		{
			atualmyDeath.transform.GetChild(0).transform.position=GetComponent<MegaSpider>().body.transform.position; //coloca posicao equivalente a morte, nas posicoes das três partes que as aranhas se dividem
			atualmyDeath.transform.GetChild(0).transform.GetChild(0).transform.position=GetComponent<MegaSpider>().perna1.transform.position;
			atualmyDeath.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.position=GetComponent<MegaSpider>().perna2.transform.position;
		}
		//-------
		
		//op2
		if (respawn)
		{	
			// The respawn only happens if a child named exactly "Enemy Spawner" exists. If there
			// is none, the enemy is neither deactivated nor destroyed.
			for(f=0;f<transform.childCount;f+=1)
			{
				if (transform.GetChild((int)f).name=="Enemy Spawner") //SE O FILHO ATUAL DESTE INIMIGO FOR "ENEMY SPAWNER"
				{
					transform.GetChild((int)f).transform.position=transform.GetChild((int)f).GetComponent<EnemySpawner>().originalPos; //Volta pra sua posicao original
					// The spawner is detached before deactivating, so it stays active and its
					// OnBecameVisible can bring this enemy back.
					transform.GetChild((int)f).transform.parent=null; //tira filho de inimigo
					life=originalLife; //recupera a vida
					dead=false; //deixa de estar morto
					if (destroyParent)
					{
						transform.parent.gameObject.SetActive(false); //desativa pai
					}
					else
						gameObject.SetActive(false); //desativa este inimigo
				}
			}
		}
		else if (destroyParent)
			Destroy(transform.parent.gameObject); //destroi inimigo alvo (que foi atingido pelo tiro ultimamente)
		else 
			Destroy(gameObject); //destroi inimigo alvo (que foi atingido pelo tiro ultimamente)
		//-------
  
	}
	
	virtual public IEnumerator Flash()
	{
		// Clearing hit right away keeps Update from starting a new Flash every frame. flashStart
		// blocks overlapping flashes for 0.2 seconds.
		hit=false; //para de lançar flash múltiplas vezes
		
		if (!flashStart)
		{
			flashStart=true;
			
			// Stopping the shared "Audio1" source first means rapid hits cut each other off
			// instead of stacking.
			GameObject.Find("Audio1").audio.Stop();
			GameObject.Find("Audio1").audio.PlayOneShot(audio.clip); //som de hit
			
			for(f=0;f<sprites.Length;f+=1)
				sprites[(int)f].renderer.material.shader=flashShader; //entra no shader flash
			yield return new WaitForSeconds(0.1f); //esperar
			for(f=0;f<sprites.Length;f+=1)
				sprites[(int)f].renderer.material.shader=originalShader; //sai do shader flash
			yield return new WaitForSeconds(0.1f); //esperar
			flashStart=false;
		}
	}
}
