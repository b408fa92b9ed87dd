/*
 * Runs a boss fight. Start plays the boss music, fades an overlay out in steps, turns on shaking
 * and spike colliders, and then starts two loops that run side by side: a lightning attack from
 * the head that never ends, and a chain of hand attacks. Each hand attack writes target height and
 * speed into direitaValores or esquerdaValores, and Update moves each hand toward those targets
 * every frame. Avancar sets a hand's move flag and rewrites its x target, so the hand punches in
 * toward the centre and then returns. Each attack waits until both hands are back near x = ±15 and
 * then calls NextAttack.
 */
using System;
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

[Serializable]
public class NerdZord : MonoBehaviour
{
    public GameObject thunder;
    public SpriteRenderer cabeca;
    /// <summary>
    /// During the head charge, cabeca switches between these two materials to flash.
    /// </summary>
    public Material flashMaterial, spriteMaterial;
    [HideInInspector]
    public int i;

    [HideInInspector]
	public int randomNum;
    [HideInInspector]
    public int previousRandomNum;

    /// <summary>
    /// Fixed step of 1/60 used in place of Time.deltaTime, so each frame moves a hand the same
    /// distance whatever the frame rate. At speed 5 that is about 0.083 units per frame.
    /// </summary>
    [HideInInspector]
    public float myDeltaTime = 0.01666666f;

	// Game Objects
	public Transform maoDireita;
	public Transform maoEsquerda;

	public Transform direitaSprite;
	public Transform esquerdaSprite;

	//Valores - X = Posicao
	//			Y = Altura (Maos caem)
	//			Z = Velocidade
	public Vector3 direitaValores;
	public Vector3 esquerdaValores;

	[HideInInspector]
	public bool direitaMove=false;	//Controla o avanço, quando a mao sobe, nao quer andar. Mas quando ela ira baixar, quer que ela ande.
	[HideInInspector]
	public bool esquerdaMove=false;

    /// <summary>
    /// The idle clip's speed is set back to this after each lightning strike. Being static, it is
    /// shared by all instances.
    /// </summary>
    [System.NonSerialized]
    public static float animationSpeed;

    public AudioClip musicaFinal, armCharge, headCharge, armAttack;

    public IEnumerator Start()
    {
        // Rest positions are x = ±15 at height 0 and speed 5, the same x values the attack loops
        // wait for.
        direitaValores = new Vector3(15, 0, 5);
        esquerdaValores = new Vector3(-15, 0, 5);
        GameObject.Find("BossMusic").audio.clip = musicaFinal;
        GameObject.Find("BossMusic").audio.volume = 1;
        GameObject.Find("BossMusic").audio.Play();

        yield return new WaitForSeconds(2);

        // Lowers the overlay's alpha from 0.75 through 0.5 and 0.25 to 0, one step every 0.4 s.
        Color fadeColor = GameObject.Find("FadeOutNerdZord").GetComponent<SpriteRenderer>().material.color;
        fadeColor.a = 0.75f;
        GameObject.Find("FadeOutNerdZord").GetComponent<SpriteRenderer>().material.color = fadeColor;
        yield return new WaitForSeconds(0.4f);
        fadeColor = GameObject.Find("FadeOutNerdZord").GetComponent<SpriteRenderer>().material.color;
        fadeColor.a = 0.5f;
        GameObject.Find("FadeOutNerdZord").GetComponent<SpriteRenderer>().material.color = fadeColor;
        yield return new WaitForSeconds(0.4f);
        fadeColor = GameObject.Find("FadeOutNerdZord").GetComponent<SpriteRenderer>().material.color;
        fadeColor.a = 0.25f;
        GameObject.Find("FadeOutNerdZord").GetComponent<SpriteRenderer>().material.color = fadeColor;
        yield return new WaitForSeconds(0.4f);
        fadeColor = GameObject.Find("FadeOutNerdZord").GetComponent<SpriteRenderer>().material.color;
        fadeColor.a = 0;
        GameObject.Find("FadeOutNerdZord").GetComponent<SpriteRenderer>().material.color = fadeColor;
        yield return new WaitForSeconds(2);

        maoDireita.GetComponent<Shake>().enabled = true;
        maoEsquerda.GetComponent<Shake>().enabled = true;
        GameObject.Find("Espinhos").GetComponent<BoxCollider>().enabled = true;
        GameObject.Find("Espinhos2").GetComponent<BoxCollider>().enabled = true;
        GameObject.Find("Corpo").GetComponent<Shake>().enabled = true;
        GameObject.Find("BracoDireito").GetComponent<Shake>().enabled = true;
        GameObject.Find("BracoEsquerdo").GetComponent<Shake>().enabled = true;
        animation.Play();
        yield return new WaitForSeconds(2);
        // The head loop is started by name, so StopCoroutine("CabecaThunder") can stop it. The
        // hand attack chain keeps itself going through NextAttack.
        StartCoroutine(atacarUmaMao());
        StartCoroutine("CabecaThunder");
    }

	public virtual IEnumerator CabecaThunder()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.5f);
            audio.PlayOneShot(headCharge);
            // Ten on/off cycles of 0.05 s each flash the head for about one second. The field i is
            // the loop counter.
            for (i = 0; i < 10; i++)
            {
                cabeca.material = flashMaterial;
                yield return new WaitForSeconds(0.05f);
                cabeca.material = spriteMaterial;
                yield return new WaitForSeconds(0.05f);
            }
            // The idle animation is frozen while the bolt object is active for 0.5 s and the
            // camera shake flag is set.
            animation["NerdZordIdle"].speed = 0;
            thunder.SetActive(true);
            NewCameraMovement.shake = true;
            yield return new WaitForSeconds(0.5f);
            thunder.SetActive(false);
            animation["NerdZordIdle"].speed = animationSpeed;
        }
        
    }

	// Ataque M1+M2. Se caso for igual ao primeiro, mudar
	public virtual void NextAttack()
    {
        // Random.Range(0,2) returns only 0 or 1, and the loop repeats until the result differs
        // from the previous one. The two attacks therefore alternate.
        while(randomNum==previousRandomNum)
            randomNum = Random.Range(0,2);
        previousRandomNum = randomNum;

        if(randomNum==0)
			StartCoroutine(atacarUmaMao());
		if(randomNum==1)
			StartCoroutine(atacarMaos());

	}

	public virtual IEnumerator atacarUmaMao()
    {
        // Avancar leaves the speed at 30, so each attack resets it to 5 before lifting a hand.
        direitaValores.z = 5;
        esquerdaValores.z = 5;

        esquerdaValores.y = 3;
        direitaValores.y = 0;

        // A coin flip decides which hand is raised to height 3; the other stays at 0.
        if (Random.Range(0, 2) == 0)
        {
            esquerdaValores.y = 0;
            direitaValores.y = 3;
        }

        yield return new WaitForSeconds(1);

        // The hand that punches is picked by a separate coin flip, not by which hand is raised.
        if(Random.Range(0,2)==0)
		{
			StartCoroutine(Avancar(maoDireita, direitaValores, direitaSprite));
		}
		else
		{
			StartCoroutine(Avancar(maoEsquerda, esquerdaValores,esquerdaSprite));
		}

        yield return new WaitForSeconds(2);

        // Polls every 0.3 s until both hands are within 0.5 of their rest x. Avancar snaps each
        // hand back to ±15 at its end, so this wait ends after that.
        while (Mathf.Abs(maoDireita.localPosition.x - 15) > 0.5 || Mathf.Abs(maoEsquerda.localPosition.x + 15) > 0.5)
        {
            yield return new WaitForSeconds(0.3f);
        }

        NextAttack();

	}

	//Esse tem um tempo diferente acho. 0.7 em vez de 1
	public virtual IEnumerator atacarMaos()
    {
        direitaValores.z = 5;
        esquerdaValores.z = 5;

        esquerdaValores.y = 3;
        direitaValores.y = 0;

        if (Random.Range(0, 2) == 0)
        {
            esquerdaValores.y = 0;
            direitaValores.y = 3;
        }

        yield return new WaitForSeconds(1);

        // The lowered hand (y 0) punches first, and the raised hand (y 3) punches 0.7 s later.
        if (direitaValores.y == 0)
            StartCoroutine(Avancar(maoDireita, direitaValores, direitaSprite));
		if(esquerdaValores.y==0)
			StartCoroutine(Avancar(maoEsquerda,esquerdaValores,esquerdaSprite));


        yield return new WaitForSeconds(0.7f);

        if (direitaValores.y == 3)
            StartCoroutine(Avancar(maoDireita, direitaValores, direitaSprite));
		if(esquerdaValores.y==3)
			StartCoroutine(Avancar(maoEsquerda,esquerdaValores,esquerdaSprite));

        yield return new WaitForSeconds(1);

        while (Mathf.Abs(maoDireita.localPosition.x - 15) > 0.5 || Mathf.Abs(maoEsquerda.localPosition.x + 15) > 0.5)
        {
            yield return new WaitForSeconds(0.3f);
        }

        NextAttack();

	}



    //Manda a mao descer no eixo Y. Dados geral: X=Posicao, Y=Altura, Z=Velocidade
    public virtual void Update()
    {
        // The hands freeze whenever timeScale is not 1, for example while paused.
        if(Time.timeScale != 1)
            return;

        // Height always moves toward the target y, whether or not the hand is punching.
        // MoveTowards never overshoots. Example: from 0 to 3 at speed 5 takes 36 frames.
        float newAltura_direita = Mathf.MoveTowards(maoDireita.localPosition.y, direitaValores.y, direitaValores.z * myDeltaTime);
        Vector3 newPos_direita = maoDireita.localPosition;
        newPos_direita.y = newAltura_direita;
        maoDireita.localPosition = newPos_direita;

        float newAltura_esquerda = Mathf.MoveTowards(maoEsquerda.localPosition.y, esquerdaValores.y, esquerdaValores.z * myDeltaTime);
        Vector3 newPos_esquerda = maoEsquerda.localPosition;
        newPos_esquerda.y = newAltura_esquerda;
        maoEsquerda.localPosition = newPos_esquerda;

        // x only moves while Avancar has the hand's move flag set.
        if (direitaMove == true)
        {
            float newAvanco_direita = Mathf.MoveTowards(maoDireita.localPosition.x, direitaValores.x, direitaValores.z * myDeltaTime);
            Vector3 newAvancoPos_direita = maoDireita.localPosition;
            newAvancoPos_direita.x = newAvanco_direita;
            maoDireita.localPosition = newAvancoPos_direita;
		}
		if(esquerdaMove==true)
		{
			float newAvanco_esquerda = Mathf.MoveTowards(maoEsquerda.localPosition.x, esquerdaValores.x, esquerdaValores.z * myDeltaTime);
			Vector3 newAvancoPos_esquerda = maoEsquerda.localPosition;
			newAvancoPos_esquerda.x = newAvanco_esquerda;
			maoEsquerda.localPosition = newAvancoPos_esquerda;
        }
    }

	/// <summary>
	/// valores is a Vector3 struct, so this is a copy of the targets taken at call time. Changes
	/// reach the fields only when assigned back below.
	/// </summary>
	public virtual IEnumerator Avancar(Transform mao, Vector3 valores, Transform spriteObj)
    {
		Debug.Log("comeceiAvanco");
		//Toca o SOM!!

        audio.PlayOneShot(armCharge);

        // Shake is turned off so it does not move the hand during the punch. The hand is then
        // snapped to its current x target.
        mao.GetComponent<Shake>().enabled = false;
		//Nao permite o avanco ainda, porque ele pega o Y (Querendo que a mao desca) e Z (Velocidade)
		mao.localPosition = new Vector3(valores.x, mao.localPosition.y, mao.localPosition.z);

        //FX
        spriteObj.transform.localPosition = Vector3.zero;
        spriteObj.GetComponent<Shake>().enabled = true;
        yield return new WaitForSeconds(1);

        spriteObj.GetComponent<Shake>().enabled = false;
        spriteObj.transform.localPosition = Vector3.zero;
        //FX

        //Toca o SOM
        audio.PlayOneShot(armAttack);

        // At speed 30 a step is 0.5 units per frame, so going from 15 to 0.5 takes 29 frames.
        valores.x = Mathf.Sign(valores.x) * 0.5f; //Vale 0.5 ou -0.5. Soh o sign da posicao da mao importa. (Se ela eh -x ou +x)
		valores.z=30; //Aumenta o valor Z, porque vai ser a velocidade do avanco
		//Como finalmente atualizei a informação, vou mandar andar. E no começo de update, verifico se direitaMove = true. Se for, aumento a velocidade
 
		if(mao.name=="MaoDireita")
		{
			// The hand is matched by its Transform name. A hand with any other name never gets its
			// targets or flag updated.
			direitaValores = valores;
			direitaMove = true;
		}
		if(mao.name=="MaoEsquerda")
		{
			esquerdaValores = valores;
			esquerdaMove = true;
		}

        yield return new WaitForSeconds(1);

        // Snaps to ±0.5 in case the punch has not finished moving within the 1 s wait.
        mao.localPosition = new Vector3(valores.x, mao.localPosition.y, mao.localPosition.z);
		//Because we want 0.5 previous, not to bring the hand fully back

		valores.x = Mathf.Sign(valores.x)*15;
		
		//Now, check what hand
		if(mao.name=="MaoDireita")
			direitaValores = valores;
		if(mao.name=="MaoEsquerda")
			esquerdaValores = valores;

        yield return new WaitForSeconds(0.7f);

		// Clearing the flag stops x movement. The snap to ±15 that follows puts the hand at rest
		// even if the return at speed 30 did not finish within 0.7 s, and shake is turned back on.
		if(mao.name=="MaoDireita")
			direitaMove = false;
		if(mao.name=="MaoEsquerda")
			esquerdaMove = false;
		mao.localPosition = new Vector3(valores.x, mao.localPosition.y, mao.localPosition.z);
		mao.GetComponent<Shake>().enabled = true;
	}
}
