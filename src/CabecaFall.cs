/*
 * Drives a boss head through a chain of attack phases, using coroutines to sequence animations,
 * mouth opening and fireballs while Update moves the parent object according to whichever mode
 * flags (move, ceilingMove, goRight) are set. Each phase finishes by starting the next: walking or
 * jumping ends in NextAttack once enough wall bounces are counted, NextAttack picks the next phase
 * from the movimentos counter and random rolls, and the ceiling phases either drop back into Jump
 * or hand over to the legs search. Health is kept in a static field and synced with the EnemyHit
 * component on the "PontoFraco" object, so it survives this object being disabled or replaced.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CabecaFall : MonoBehaviour
{
    [System.NonSerialized]
    public static float life;

    [HideInInspector]
    public GameObject atualExplosion;
    public GameObject explosionObj;

    [HideInInspector]
    public bool procurarPerna;
    [HideInInspector]
    public bool ceilingMove;
    [HideInInspector]
    public int i;
    [HideInInspector]
    public float offset;
    [HideInInspector]
    public int randomNum;
    public bool mouth;
    [HideInInspector]
    public int numVoltas;
    [HideInInspector]
    public int totalVoltas;
    [HideInInspector]
    public float deltaX;
    [HideInInspector]
    public Ray ray;
    [HideInInspector]
    public RaycastHit hit;
    [HideInInspector]
    public bool jumping;
    [HideInInspector]
    public bool goRight;
    [HideInInspector]
    public int movimentos;
    [HideInInspector]
    public bool move;
    public LayerMask collisionMask;
    public LayerMask playerMask;
    public GameObject cabecaJoinBody;
    public GameObject fireBallBaixo;
    public GameObject fireBallHorizontal;
    public GameObject pernas;
    [HideInInspector]
    public GameObject pernasAtual;

    public void Start()
    {
        // Offset 0 is the closed-mouth frame that CloseMouth also ends on.
        renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, 0));
        StartCoroutine(StartWalk());
        // On first start the health is read from EnemyHit; on later starts the saved value is
        // written back, so a fresh head resumes with the previous damage.
        if(life == 0)
            life = GameObject.Find("PontoFraco").GetComponent<EnemyHit>().life;
        else
            GameObject.Find("PontoFraco").GetComponent<EnemyHit>().life = life;
    }

    public void OnDisable()
    {
        // Saves the current health so the next Start can restore it.
        life = GameObject.Find("PontoFraco").GetComponent<EnemyHit>().life;    
    }

    public void Update()
    {
        // All three modes move the parent by deltaX per second and cast a ray the way it is
        // heading; closer than 2 units to anything in collisionMask counts as a wall and reverses
        // direction.
        if(move)
        {
            Vector3 parentPosition = transform.parent.position;
            parentPosition.x += deltaX * Time.deltaTime;
            transform.parent.position = parentPosition;

            ray = new Ray(transform.position, new Vector2(deltaX, 0));
            if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask))
            {
                if(hit.distance < 2)
                {
                    deltaX *= -1;

                    // While jumping, a wall stops horizontal motion instead of counting a bounce.
                    if(jumping)
                         deltaX = 0;
                    else
                    {
                          numVoltas++;
                          // With totalVoltas 1, the head turns at two walls before numVoltas
                          // reaches 2 and the next attack begins.
                          if(numVoltas > totalVoltas)
                          {
                              move = false;
                              StartCoroutine(NextAttack()); 
                          }
                    }   
                }   
            }
        }

        if(ceilingMove)
        {
            Vector3 parentPosition = transform.parent.position;
            parentPosition.x += deltaX * Time.deltaTime;
            transform.parent.position = parentPosition;

            ray = new Ray(transform.position, new Vector2(deltaX, 0));

            if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask))
            {     
                if(hit.distance < 2)
                {
                    deltaX *= -1;
                }
            }   

            // Once the ceiling drops are done, a downward ray looks for the legs; hitting an
            // object tagged "Deadly" replaces both the head and that object with cabecaJoinBody,
            // 1.65 units below the hit object.
            if(procurarPerna)
            {
                ray = new Ray(transform.position, new Vector2(0, -1));

                Debug.DrawRay(ray.origin, ray.direction);

                if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask))
                {     
                    if(hit.transform.gameObject.tag == "Deadly")
                    {
                        Instantiate(cabecaJoinBody, hit.transform.position + (Vector3)new Vector2(0, -1.65f), transform.rotation);
                        Destroy(hit.transform.gameObject);
                        Destroy(this.gameObject);
                    }
                        

                }  
            }
        }

        // Started by Right at speed 7; the first wall reverses direction, ends this mode and
        // begins the horizontal fireball volley.
        if(goRight)
        {
            Vector3 parentPosition = transform.parent.position;
            parentPosition.x += deltaX * Time.deltaTime;
            transform.parent.position = parentPosition;

            ray = new Ray(transform.position, new Vector2(deltaX, 0));
            if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask))
            {
                if(hit.distance < 2)
                {
                    deltaX *= -1;
                    goRight = false;
                    StartCoroutine(FireBalls());
                }   
            }
        }
       

    }

    public IEnumerator StartWalk()
    {
        deltaX = 8;
        animation.clip = animation.GetClip("CabeçaFallWalk");
        animation.Play();

        yield return new WaitForSeconds(1);
        FindPlayer();

        numVoltas = 0;
        // The int overload of Random.Range excludes its upper bound, so this yields 1.
        totalVoltas = Random.Range(1, 2);

        move = true;  
    }

    public void Jump()
    {
        // Update sees jumping and halts at a wall rather than counting bounces.
        jumping = true;

        animation.clip = animation.GetClip("CabeçaFallJump");
        animation.Play();
        
        FindPlayer();

        numVoltas = 0;
        totalVoltas = Random.Range(1, 3);

        move = true;
        
    }

    public IEnumerator NextAttack()
    {
        // Incremented before the checks, so the first call takes the random branch with 1, the
        // second goes to Right and the third to EndMove.
        movimentos ++;
        Debug.Log(movimentos);
        jumping = false;
        move = false;
      
        if(movimentos == 2)
        {
            if(!mouth)
                StartCoroutine(OpenMouth());

            StartCoroutine(Right());
        }   
        else if(movimentos == 3)
            StartCoroutine(EndMove());
        else
        {
            // Half of the time the mouth opens first, which lets FireFromUp fire before going up.
            randomNum = Random.Range(0, 2);

            if(randomNum == 0)
                if(!mouth)
                    StartCoroutine(OpenMouth());

            // Values 0 and 1 lead to Jump (2 in 5), values 2 to 4 to FireFromUp (3 in 5).
            randomNum = Random.Range(0, 5);

            if(randomNum == 0)
                Jump();

            if(randomNum == 1)
                Jump();

            if(randomNum >= 2)
                StartCoroutine(FireFromUp());
        }

        yield break;
    }

    public IEnumerator OpenMouth()
    {
        // The layer change affects what the "PontoFraco" object can collide with while the mouth
        // is open; CloseMouth sets layer 16.
        GameObject.Find("PontoFraco").layer = 15;

        i = 0;

        mouth = true;
        // Steps the texture through offsets 0.25, 0.5 and 0.75, 0.2 seconds each, so opening takes
        // 0.6 seconds.
        offset = 0.25f;
        
        while (i < 3)
        {
            renderer.material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));   
            yield return new WaitForSeconds(0.2f);  
            offset += 0.25f;
            i++; 
        }
    }

    public IEnumerator CloseMouth()
    {
        i = 0;

        GameObject.Find("PontoFraco").layer = 16;

        mouth = false;
        // Walks back through 0.5, 0.25 and 0 over 0.6 seconds; callers wait 0.7 seconds so the
        // animation is finished first.
        offset = 0.5f;
        
        while (i < 3)
        {
            renderer.material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));   
            yield return new WaitForSeconds(0.2f);  
            offset -= 0.25f;
            i++; 
        }
    }

    public IEnumerator Right()
    {
        // FireBalls counts from this reset, since it does not clear numVoltas itself.
        numVoltas = 0;

        animation.clip = animation.GetClip("CabeçaFallWalk");
        animation.Play();

        yield return new WaitForSeconds(1);
        
        goRight = true;
        // A positive deltaX moves toward +x, matching the goRight mode name.
        deltaX = 7;
    }

    public IEnumerator EndMove()
    {
        if(mouth)
        {
            StartCoroutine(CloseMouth());
            yield return new WaitForSeconds(0.7f);
        }

        animation.clip = animation.GetClip("CabeçaFallCeiling");
        animation.Play();

        yield return new WaitForSeconds(0.8f);

        animation.clip = animation.GetClip("CabeçaFallCeilingWalk");
        animation.Play();

        deltaX = 4;
        ceilingMove = true;

        // Removes the scene object named "ExplosionObj" that the explosion methods below use as
        // their spawn point.
        Destroy(GameObject.Find("ExplosionObj"));
       
        pernasAtual = (GameObject)Instantiate(pernas, transform.parent.transform.position, transform.rotation);
        // The legs spawn 5 units along x and 1.8 up from the head's parent position.
        pernasAtual.transform.position =  pernasAtual.transform.position + new Vector3(5, 1.8f, 0);

        numVoltas = 0;
        // Gives 3 or 4 downward shots, each cycle taking 1.4 seconds, before the legs search
        // starts.
        totalVoltas = Random.Range(3, 5); 

        while(numVoltas < totalVoltas)
        {
            yield return new WaitForSeconds(0.7f);
            FireDown();
            yield return new WaitForSeconds(0.7f);

            numVoltas++;
        }

        procurarPerna = true;

    }

    public IEnumerator FireFromUp()
    {
        if(mouth)
        {
            animation.clip = animation.GetClip("CabeçaFallWalk");
            animation.Play();

            yield return new WaitForSeconds(1.4f);

            // Fires one horizontal shot before closing the mouth.
            Fire();

            yield return new WaitForSeconds(0.5f);
            
            StartCoroutine(CloseMouth());

            yield return new WaitForSeconds(0.7f);
        }
        
        animation.clip = animation.GetClip("CabeçaFallCeiling");
        animation.Play();

        yield return new WaitForSeconds(0.8f);

        animation.clip = animation.GetClip("CabeçaFallCeilingWalk");
        animation.Play();

        deltaX = 4;
        ceilingMove = true;

        numVoltas = 0;
        // 7 to 10 downward shots, one per second, while moving along the ceiling.
        totalVoltas = Random.Range(7, 11);

        while(numVoltas < totalVoltas)
        {
            yield return new WaitForSeconds(0.5f);
            FireDown();
            yield return new WaitForSeconds(0.5f);

            numVoltas++;
        }
        ceilingMove = false;

        animation.clip = animation.GetClip("CabeçaFallCeilingFall");
        animation.Play();

        yield return new WaitForSeconds(0.4f);

        // The camera shake starts halfway through the 0.8 second fall.
        NewCameraMovement.shake = true;

        yield return new WaitForSeconds(0.4f);

        randomNum = Random.Range(0,2);

        Jump();
    }

    public IEnumerator FireBalls()
    {
        if(mouth)
        {
            // Loops from the numVoltas count left by Right, giving one shot per second until 5 to
            // 7 are reached; with the mouth closed it goes straight to the next attack.
            totalVoltas = Random.Range(5, 8);

            while(numVoltas < totalVoltas)
            {
                yield return new WaitForSeconds(0.5f);
                Fire();
                yield return new WaitForSeconds(0.5f);

                numVoltas++;  
            }
        }

        StartCoroutine(NextAttack());
    }
                                                                                        
    public void Fire()
    {
        // Only fires while the mouth is open, so calls with a closed mouth do nothing.
        if(mouth)
            Instantiate(fireBallHorizontal, transform.position + new Vector3(0, -1.3f, -4), transform.rotation);
    }

    public void FireDown()
    {
        Instantiate(fireBallBaixo, transform.position + new Vector3(0, -1.3f, 1), transform.rotation);
    }

    public void FindPlayer()
    {
         // Keeps the speed but aims left by default, then right if a player exists further along
         // +x; for example deltaX 8, player at x 10 and head at x 3 gives 8.
         deltaX = -Mathf.Abs(deltaX);

         if(GameObject.FindWithTag("Player") != null)  
            if(GameObject.FindWithTag("Player").transform.position.x >transform.position.x)
                deltaX = Mathf.Abs(deltaX);
    }

    public void adicionarVolta()
    {
         numVoltas++;

         if(numVoltas > totalVoltas)
         {
            move = false;
            StartCoroutine(NextAttack()); 
         }     
    }

    public void stopDeltaX()
    {
        deltaX = 0;
    }

    public void tremerTela()
    {
        NewCameraMovement.shake = true;
    }

    public void backDeltaX()
    {
        // Restores a speed of 6 and aims it at the player.
        deltaX = 6;
        FindPlayer();
    }


    public void ExplosionObjChild()
    {
        // Parenting the explosion to the "ExplosionObj" object makes it follow that object, unlike
        // ExplosionObj below, which leaves it in place.
        atualExplosion = (GameObject)Instantiate(explosionObj, GameObject.Find("ExplosionObj").transform.position, Quaternion.Euler(Vector3.zero));
        atualExplosion.transform.parent = GameObject.Find("ExplosionObj").transform;
    }

    public void ExplosionObj()
    {
        Instantiate(explosionObj, GameObject.Find("ExplosionObj").transform.position, Quaternion.Euler(Vector3.zero));
    }

}
