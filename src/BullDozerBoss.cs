/*
 * Runs a boss fight as a chain of coroutines: an opening walk, then a punch, hand-fire or cannon
 * attack, each of which ends by starting NextAttack, which walks briefly and picks the next attack
 * at random. The coroutines only set shared fields (move, moveCannon, thisCannon, cannonPosY,
 * speed), and Update reads them each frame to slide the parent and the chosen cannon. Sprite
 * frames are chosen by shifting the material's texture offset in steps of 0.2.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BullDozerBoss : MonoBehaviour
{
    public GameObject foot;
    public GameObject handFire;
    public GameObject explosaoLado;
    public float offsetX = 0;
    public Vector2 offset;
    public float i;
    public float sinal;
    public bool move = false;
    public int moveTimes;
    public GameObject ataqueAtual;
    [HideInInspector]
    public float randomNum;
    public GameObject bomba;
    [HideInInspector]
    public float speed;
    [HideInInspector]
    public bool moveCannon;
    [HideInInspector]
    public GameObject thisCannon;
    [HideInInspector]
    public float cannonPosY;
    public GameObject cannon1;
    public GameObject cannon2;
    public GameObject cannonParent;

    public virtual IEnumerator Start()
    {
        sinal = -1;
        moveTimes = -3;
        StartMove();
        yield return new WaitForSeconds(7);
        EndMove();
        StartCoroutine(Punch());
    }
    
    public virtual void StartMove()
    {
        // Reverses walk direction once the counter passes 1. From the start value -3, the first
        // flip comes on the sixth call (-3, -2, -1, 0, 1, 2, then reset). After that it comes on
        // every second call, because the reset to 0 is followed by the increment to 1.
        if(moveTimes > 1)
        {
            moveTimes = 0;
            sinal = -sinal;
        }
        // The foot's tile animation runs only while walking; EndMove disables it again.
        foot.GetComponent<AnimatedTiles>().enabled = true;
        // While this is true, Update shifts the parent by sinal units per second.
        move = true;
        moveTimes++;
    }
    
    public virtual void EndMove()
    {
        foot.GetComponent<AnimatedTiles>().enabled = false;
        move = false;
    }
    
    public virtual IEnumerator Punch()
    {
        // Random.Range(3, 6) on ints returns 3 to 5 and is redrawn at every loop test, so the
        // punch count is not fixed in advance.
        for(i = 0; i < Random.Range(3, 6); i++)
        {
            offsetX = 0;
            offset.x = offsetX;
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
            yield return new WaitForSeconds(0.2f);
            // Shows wind-up frames from offset 0.4 in 0.2 steps, 0.2 s each, until the sum reaches
            // 1.
            for(offsetX = 0.4f; offsetX < 1;)
            {
                offset.x = offsetX;
                GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
                offsetX += 0.2f;
                yield return new WaitForSeconds(0.2f);
            }
            // The blast spawns at (1, -2.6) from the boss, is pushed to z = -3 and parented so it
            // follows the walking boss.
            ataqueAtual = Instantiate(explosaoLado, transform.position + (Vector3)new Vector2(1, -2.6f), Quaternion.Euler(Vector3.zero)) as GameObject;
            Vector3 attackPos = ataqueAtual.transform.position;
            attackPos.z = -3;
            ataqueAtual.transform.position = attackPos;
            ataqueAtual.transform.parent = transform;
            yield return new WaitForSeconds(0.2f);
        }
        StartCoroutine(NextAttack());
    }
    
    public virtual void Update()
    {
        if(move)
        {
            // Moves the parent, not this object, so child attacks and cannons travel with it.
            Vector3 parentPos = transform.parent.transform.position;
            parentPos.x += (sinal * Time.deltaTime);
            transform.parent.transform.position = parentPos;
        }
        if(moveCannon)
        {
            Vector3 cannonPos = thisCannon.transform.localPosition;
            // Only y changes, and MoveTowards caps each frame's step at speed times deltaTime, so
            // the cannon slides instead of jumping.
            cannonPos.y = Mathf.MoveTowards(thisCannon.transform.localPosition.y, cannonPosY, speed * Time.deltaTime);
            thisCannon.transform.localPosition = cannonPos;
        }
    }
    
    public virtual IEnumerator Hand()
    {
        // Offset 0.2 selects the hand frame while the fire object runs for 3 s.
        offsetX = 0.2f;
        offset.x = offsetX;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        ataqueAtual = Instantiate(handFire, transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
        ataqueAtual.transform.parent = transform;
        yield return new  WaitForSeconds(3);
        StartCoroutine(NextAttack());
    }
    
    public virtual IEnumerator NextAttack()
    {
        offsetX = 0;
        offset.x = offsetX;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        StartMove();
        yield return new WaitForSeconds(1.3f);
        EndMove();
        // Example: 0.8 gives Punch, 0.2 gives Hand and 0.5 gives FireCannon.
        randomNum = Random.value;
        // One draw picks among the three attacks in equal thirds.
        if(randomNum > 0.66666f)
        {
            StartCoroutine(Punch());
        }
        else if(randomNum < 0.33333f)
        {
            StartCoroutine(Hand());
        }
        else
        {
            StartCoroutine(FireCannon());
        }
    }
    
    public virtual IEnumerator FireCannon()
    {
        // Raises the cannon mount toward y 0.6 at speed 1 during the 0.4 s wait.
        speed = 1;
        moveCannon = true;
        thisCannon = cannonParent;
        cannonPosY = 0.6f;
        yield return new WaitForSeconds(0.4f);
        // Integer Random.Range gives 4 to 7 shots.
        randomNum = Random.Range(4, 8);
        for(i = 0; i < randomNum; i++)
        {
            speed = 4;
            thisCannon = cannon2;
            // Even i fires cannon1 and odd i fires cannon2, so shots alternate, starting with
            // cannon1.
            if(i % 2 == 0)
                thisCannon = cannon1;
            Fire();
            // Recoil: the firing cannon moves toward -0.6 at speed 4 for 0.15 s, then back toward
            // 0 during the 0.8 s pause.
            cannonPosY = -0.6f;
            yield return new WaitForSeconds(0.15f);
            cannonPosY = 0;
            yield return new WaitForSeconds(0.8f);
        }
        // Lowers the mount toward 0.3, then stops cannon movement before the next attack is
        // chosen.
        speed = 1;
        thisCannon = cannonParent;
        cannonPosY = 0.3f;
        yield return new WaitForSeconds(0.4f);
        moveCannon = false;
        StartCoroutine(NextAttack());
    }
    
    public virtual void Fire()
    {
        // The bomb spawns at whichever cannon thisCannon holds, without a parent.
        Instantiate(bomba, thisCannon.transform.position, Quaternion.Euler(Vector3.zero));
    }
}
