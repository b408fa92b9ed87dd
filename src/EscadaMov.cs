using UnityEngine;
using System;
using System.Collections;


//=====SUBIR NA ESCADA======//

//=================Observações para o bug "o player não anda após entrar na escada, e graveta ao cima ou baixo da escada":

//Como raycast é basicamente uma linha transparente (collider), quando o player, por exemplo está olhando para uma direção e
//apertando para ela, por exemplo, encostando na parede, mas ao mesmo tempo quer ir de encontro a escada, e vice-versa, eles ficam
//disputando a movimentação do player o tempo todo (situação quando está em cima da escada). O problema vai ser corrigido colocando
//para desligar o collider de topo da escada quando o player sai da escada (com um leve delay para religar).

[System.Serializable]
public class EscadaMov : MonoBehaviour
{
	public bool begin;
	public bool beginBaixo;
	static public GameObject escadaObj;
	public PlayerController playerController;
	public AimControl aimCon;
	public GameObject especial; //a escada especial que deve aparecer
	public GameObject especialAtual; //a escada guardada para sumir depois
	public Transform myTransform;
	public Vector3 c;
	public Vector3 s;
	public Vector3 finalmovement;
	static public float deltaY;
	public bool delay;
	public LayerMask collisionMask;
	public LayerMask specialMask; //mascara especial
	public Ray ray;
	public RaycastHit hit;
	public bool afonso; //verifica qual personagem está apertando
	public float charge;
	public bool didi;
	public bool beto;
	public bool sidePower;
	public GameObject arma;
	
	virtual public void Start()
	{
		playerController=(PlayerController)GetComponent(typeof(PlayerController));
		aimCon=(AimControl)GetComponent(typeof(AimControl));
		myTransform=transform;
		// The collider centre and size are cached once. Character identity comes from the
		// GameObject name, so any name other than "Afonso" or "Didi" is treated as beto.
		c=((BoxCollider)GetComponent(typeof(BoxCollider))).center;
		s=((BoxCollider)GetComponent(typeof(BoxCollider))).size;
		if (gameObject.name=="Afonso")
			afonso=true;
		else if(gameObject.name=="Didi")
			didi=true;
		else
			beto=true;
	}

	//correção de leve bug em que alguem esteja na escada e vá para o nordeste por cima, sem apertar "vertical" 
	virtual public void OnEnable()
	{
		if (begin && beginBaixo)
			beginBaixo=false;
	}
	
	virtual public void Update()
	{	
		
		// begin and beginBaixo together mean neither Begin coroutine starts. OnEnable clears
		// beginBaixo for that case.
		if (begin && !beginBaixo)
		{StartCoroutine(Begin());Debug.Log("begin"); }//begin
		if (beginBaixo && !begin)
		{StartCoroutine(BeginBaixo()); Debug.Log("beginBaixo");} //BeginBaixo();
	
		if (beginBaixo)
		{
			deltaY=1;
			// Lerp by Time.deltaTime toward y-2 moves about 2*deltaTime units per frame. For
			// example, at 60 fps that is about 0.033 units downward.
			Vector3 position = myTransform.position;
			position.y=Mathf.Lerp(myTransform.position.y, myTransform.position.y-2, Time.deltaTime);
			myTransform.position=position;
		}
		else
		{
			deltaY=0;
			if (delay==false && Input.GetAxis("Horizontal")==0)
				deltaY=4*Input.GetAxis("Vertical");
			if (Input.GetAxis("Horizontal")!=0)
			{
				Vector3 scale = myTransform.localScale;
				// Facing is stored in localScale.z as +1 or -1, not in the rotation.
				scale.z = Mathf.Sign(Input.GetAxis("Horizontal"));
				myTransform.localScale=scale;
			}
		
			//Verificar se acima da escada não há nada  
			ray=new Ray(myTransform.position, new Vector3(0,1));
			// Upward climbing stops when a collisionMask hit is closer than 0.8 units overhead.
			if (deltaY>0 && Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask) && hit.distance<0.8f)
				deltaY=0; //se houver algo em cima, não deixa ele subir (deltaY passa a ser 0)
			
			//verificar fim da escada
			ray=new Ray(myTransform.position, new Vector3(0,0,1));
			//Pare no nada
			if (!Physics.Raycast(ray, out hit, 5) && beginBaixo==false)
			{
				if (deltaY<0)
				{
					playerController.deltaY=0.0f;
					StartCoroutine(End());
				}
				else
				{
					// Leaving through the top gives an upward push of 15, so the character clears
					// the edge. Leaving through the bottom drops with 0.
					playerController.deltaY=15.0f;
					StartCoroutine(End());
				}
			}
			
			if (Input.GetKeyDown(Controles.atirar))
			{
				AimControl.canShoot=false;
				StartCoroutine(Tiro());
			}
			
			// Holding fire freezes the climb. Outside delay a new Tiro coroutine is started on
			// every frame the key is held.
			if (Input.GetKey(Controles.atirar) && !delay)
			{
				deltaY=0;
				StartCoroutine(Tiro());
			}
			else if (Input.GetKeyUp(Controles.atirar) && !beto)
			{
				AimControl.canShoot=false;
			}
		
			if (Input.GetKeyDown(Controles.pular))
			{
				if (Input.GetAxisRaw("Vertical")<0)
				{		
					playerController.deltaY=0.0f;
					StartCoroutine(End()); //cai da escada, sem força
				}
				else //pula da escada
				{
					// A jump gives 13. Holding down while jumping drops off with no push.
					playerController.deltaY=13.0f;
					StartCoroutine(End());
				}
			}
		
			finalmovement.y=deltaY;
			transform.position=transform.position+finalmovement*Time.deltaTime;
      	}
	}
		
	virtual public IEnumerator Begin()
	{
		PlayerController.proibirPuloDuplo=false;
		PlayerController.puloJetPack=false;
		PlayerController.charge=0;
		SpriteAnimation.escada=true;
		SpriteAnimation.check=true;
		// The aim direction is taken from the facing when the character grabs the ladder.
		AimControl.sinal=myTransform.forward.z;
		specialMask=playerController.specialMask;
		begin=false;
		delay=true;
		// Input is held off for 0.1 seconds while the ladder collider settles.
		yield return new WaitForSeconds(0.1f); //espera a escada tomar colisor
		delay=false;
	}
	
	virtual public IEnumerator BeginBaixo()
	{
		SpriteAnimation.escada=true;
		SpriteAnimation.check=true;
		begin=true;
		AimControl.sinal=myTransform.forward.z;
		AimControl.canShoot=false;
		specialMask=playerController.specialMask;
		delay=true;
		yield return new WaitForSeconds(0.5f);
		AimControl.canShoot=true;
		begin=false;
		beginBaixo=false;
		delay=false;
	}
	
	//resolve bug de ter que segurar por um tempo o tiro para conseguir tirar player de cima da escada após apertar
	//atirar (no keydown)
	virtual public IEnumerator Tiro()
	{
		yield return new WaitForSeconds(0.02f);
		AimControl.canShoot=true;
	}
	
	//coronhada do afonso
	virtual public IEnumerator Coronhada()
	{

		delay=true;
		deltaY=0;
		yield return null;
		yield return new WaitForSeconds(0.4f);
		AimControl.canShoot=true;
		delay=false;
	}
	
	
	virtual public IEnumerator End()
	{
		// escadaObj is static and must be set before End runs. Setting the Escada delay briefly
		// switches its top collider off so the character is not pulled back on.
		escadaObj.GetComponent<Escada>().delay=true;
		deltaY=0;
		SpriteAnimation.escada=false;
		SpriteAnimation.check=true;
		AimControl.canShoot=true;
		((EscadaMov)GetComponent(typeof(EscadaMov))).enabled=false;
		((PlayerController)GetComponent(typeof(PlayerController))).deltaX=0;
		((PlayerController)GetComponent(typeof(PlayerController))).enabled=true;
		PlayerController.stop=false;
		// The animation and shooting flags are set again one frame later, after the controllers
		// have read the exit.
		yield return null; //Dando tempo para o personagem sentir que saiu
		SpriteAnimation.escada=false;
		SpriteAnimation.check=true;
		AimControl.canShoot=true;
	}
}
