/*
 * Drives an enemy as an endless chain of coroutines: OnEnable starts Walk, and Walk, Fire and
 * DuckandFire each end by calling NextAttack, which rolls a number and starts the next one. Each
 * step first turns the sprite toward the object tagged Player by setting the sign of localScale.x,
 * then animates by shifting the material's _MainTex offset in twelfths of its width, waiting
 * tempoBase per frame. Fire and DuckandFire spawn copies of balaComum and set the horizontal speed
 * on their Move component. Walk moves 0.3 units per frame only where raycasts find no wall ahead
 * and ground below, and heads back when outside minPos..maxPos. The fields i, i2, randomNum and
 * offset are reused by all three coroutines.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ed209 : MonoBehaviour
{
    /// <summary>
    /// Seconds between animation frames; every pose change and the pause before the next action
    /// waits this long.
    /// </summary>
    public float tempoBase;
    [HideInInspector]
    public GameObject balaAtual;
    public GameObject balaComum;
    /// <summary>
    /// Added to the base bullet speed of 3.5, e.g. 1.5 gives movement.x of 5, with its sign set by
    /// facing.
    /// </summary>
    public float velocidadeExtraBala;
    [HideInInspector]
    public Vector2 offset;
    [HideInInspector]
    public float i;
    [HideInInspector]
    public float i2;
    [HideInInspector]
    public float randomNum;
    [HideInInspector]
    public float deltaX;
    public float minPos;
    public float maxPos;
    [HideInInspector]
    public Ray ray;
    [HideInInspector]
    public RaycastHit hit;
    /// <summary>
    /// Layers tested by both Walk raycasts, the wall check ahead and the ground check below.
    /// </summary>
    public LayerMask collisionMask;
    [HideInInspector]
    public float playerX;

    public virtual void OnEnable()
    {
        // Frame 0, the standing pose, before the first Walk.
        offset.x = 0;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        // Awake has already run by the first enable, so Walk reads minPos and maxPos as absolute X
        // bounds. Each enable starts a new Walk chain.
        StartCoroutine_Auto(Walk());
    }

    public virtual void Awake()
    {
        // Inspector values are distances, converted here to absolute world X bounds around the
        // spawn point, e.g. spawn x=10, minPos=3, maxPos=4 gives bounds 7..14. Runs once, before
        // the first OnEnable starts Walk.
        minPos = transform.position.x - minPos;
        maxPos = transform.position.x + maxPos;
    }

    public virtual void NextAttack()
    {
        // The int overload excludes the max, giving 0..19: 0-5 walks (6 in 20), 6-11 fires (6 in
        // 20), 12-19 ducks and fires (8 in 20).
        randomNum = UnityEngine.Random.Range(0, 20);
        if (randomNum <= 5)
        {
            StartCoroutine_Auto(Walk());
        }
        else if (randomNum > 5 && randomNum < 12)
        {
            StartCoroutine_Auto(Fire());
        }
        else if (randomNum >= 12)
        {
            StartCoroutine_Auto(DuckandFire());
        }
    }

    public virtual IEnumerator DuckandFire()
    {
        // Off screen it only waits 0.2 s and rolls again, so it never fires unseen; Walk has no
        // such check and still runs when rolled.
        if (!GetComponent<Renderer>().isVisible)
        {
            yield return new WaitForSeconds(0.2f);
            NextAttack();
            yield break;
        }
        if (GameObject.FindWithTag("Player") != null)
        {
            // Turns to face the player: scale.x becomes positive when the player is at or left of
            // this X, negative when to the right. Bullet speed and walk step both use the opposite
            // sign of scale.x, so positive scale means moving left.
            Vector3 scale = transform.localScale;
            scale.x = Mathf.Abs(transform.localScale.x);
            transform.localScale = scale;
            if (!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
            {
                scale = transform.localScale;
                scale.x = -Mathf.Abs(transform.localScale.x);
                transform.localScale = scale;
            }
        }
        // Duck poses use frames 8 to 11 (0.6667 to 0.9167).
        offset.x = 0.6666666f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(tempoBase);
        offset.x = 0.7499999f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        // On the second duck frame the collider height drops to 0.35 and its center moves down to
        // -0.1, lowering the hit box until it is set back to 0.5 and 0 after firing.
        Vector3 size = GetComponent<BoxCollider>().size;
        size.y = 0.35f;
        GetComponent<BoxCollider>().size = size;
        Vector3 center = GetComponent<BoxCollider>().center;
        center.y = -0.1f;
        GetComponent<BoxCollider>().center = center;
        yield return new WaitForSeconds(tempoBase);
        offset.x = 0.8333332f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(tempoBase);
        offset.x = 0.9166665f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(tempoBase);
        offset.x = 0.8333332f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(tempoBase);
        offset.x = 0.7499999f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        // Exclusive max means this always yields 2 bullets.
        randomNum = UnityEngine.Random.Range(2, 3);
        for (i = 0; i < randomNum; i += 1)
        {
            // Spawned at this object's own X, 0.6 below its center and at z offset -1; speed is
            // set like Fire's.
            balaAtual = UnityEngine.Object.Instantiate(balaComum, transform.position + new Vector3(-transform.localScale.x * 0, -0.6f, -1), Quaternion.Euler(Vector3.zero)) as GameObject;
            (balaAtual.GetComponent(typeof(Move)) as Move).movement.x = -transform.localScale.x * (3.5f + velocidadeExtraBala);
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(tempoBase);
        offset.x = 0.6666666f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(tempoBase);
        offset.x = 0f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        size = GetComponent<BoxCollider>().size;
        size.y = 0.5f;
        GetComponent<BoxCollider>().size = size;
        center = GetComponent<BoxCollider>().center;
        center.y = 0;
        GetComponent<BoxCollider>().center = center;
        yield return new WaitForSeconds(tempoBase);
        // Collider restored and standing frame shown; the chain continues.
        NextAttack();
    }

    public virtual IEnumerator Fire()
    {
        if (!GetComponent<Renderer>().isVisible)
        {
            yield return new WaitForSeconds(0.2f);
            NextAttack();
            yield break;
        }
        if (GameObject.FindWithTag("Player") != null)
        {
            Vector3 scale = transform.localScale;
            scale.x = Mathf.Abs(transform.localScale.x);
            transform.localScale = scale;
            if (!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
            {
                scale = transform.localScale;
                scale.x = -Mathf.Abs(transform.localScale.x);
                transform.localScale = scale;
            }
        }
        // Fire uses frames 6 and 7 (0.5 and 0.5833) and returns to frame 0 before shooting.
        offset.x = 0.5f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(tempoBase);
        offset.x = 0.5833333f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(tempoBase);
        offset.x = 0.5f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(tempoBase);
        offset.x = 0f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(tempoBase);
        // 2, 3 or 4 bullets, 0.1 s apart. With tempoBase 0.1 and 3 bullets the whole attack takes
        // 0.4 + 0.3 + 0.1 = 0.8 s.
        randomNum = UnityEngine.Random.Range(2, 5);
        for (i = 0; i < randomNum; i += 1)
        {
            // Spawned 0.35 ahead in the facing direction: with scale.x 1 it appears at x - 0.35
            // and moves at -(3.5 + velocidadeExtraBala), toward a player on the left.
            balaAtual = UnityEngine.Object.Instantiate(balaComum, transform.position + new Vector3(-transform.localScale.x * 0.35f, 0.15f, -1), Quaternion.Euler(Vector3.zero)) as GameObject;
            (balaAtual.GetComponent(typeof(Move)) as Move).movement.x = -transform.localScale.x * (3.5f + velocidadeExtraBala);
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(tempoBase);
        NextAttack();
    }

    public virtual IEnumerator Walk()
    {
        if (GameObject.FindWithTag("Player") != null)
        {
            Vector3 scale = transform.localScale;
            scale.x = Mathf.Abs(transform.localScale.x);
            transform.localScale = scale;
            if (!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
            {
                scale = transform.localScale;
                scale.x = -Mathf.Abs(transform.localScale.x);
                transform.localScale = scale;
            }
        }
        // Step toward the facing side: scale.x 1 gives -0.3. The bounds override facing, e.g. at x
        // 15 with maxPos 14 the step is -0.3 even when facing right.
        deltaX = Mathf.Sign(transform.localScale.x) * -0.3f;
        if (transform.position.x > maxPos)
        {
            deltaX = -Mathf.Abs(deltaX);
        }
        if (transform.position.x < minPos)
        {
            deltaX = Mathf.Abs(deltaX);
        }
        // One or two walk cycles of six frames each.
        randomNum = UnityEngine.Random.Range(1, 3);
        for (i = 0; i < randomNum; i += 1)
        {
            i2 = 0;
            offset.x = 0;
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
            // Signs differ when stepping the way it faces, which plays frames forward; after a
            // bounds override it walks backward and plays them in reverse.
            if (Mathf.Sign(deltaX) != Mathf.Sign(transform.localScale.x))
            {
                while (i2 < 6)
                {
                    yield return new WaitForSeconds(tempoBase);
                    // Wall check: horizontal ray from 1 unit below center, length 2, in the step
                    // direction (Ray normalizes the direction).
                    ray = new Ray(transform.position + (Vector3)new Vector2(0, -1), new Vector2(deltaX, 0));
                    Debug.DrawRay(ray.origin, ray.direction);
                    if (!Physics.Raycast(ray, out hit, 2, (int)collisionMask))
                    {
                        // Ground check: starts 2 units ahead at the same height and casts down 1
                        // unit. The step happens only if this hits, so the enemy halts at walls
                        // and ledges while the animation keeps playing.
                        ray = new Ray(transform.position + (Vector3)new Vector2(2 * Mathf.Sign(deltaX), -1), new Vector2(0, -1));
                        Debug.DrawRay(ray.origin, ray.direction);
                        if (Physics.Raycast(ray, out hit, 1, (int)collisionMask))
                        {
                            Vector3 position = transform.position;
                            position.x = transform.position.x + deltaX;
                            transform.position = position;
                        }
                    }
                    // Forward frames run 1 to 5 and end at 0.5; the offset is reset to 0 after the
                    // loop.
                    offset.x = offset.x + 0.0833333f;
                    GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
                    i2 += 1;
                }
            }
            else
            {
                while (i2 < 6)
                {
                    yield return new WaitForSeconds(tempoBase);
                    ray = new Ray(transform.position + (Vector3)new Vector2(0, -1), new Vector2(deltaX, 0));
                    Debug.DrawRay(ray.origin, ray.direction);
                    if (!Physics.Raycast(ray, out hit, 2, (int)collisionMask))
                    {
                        ray = new Ray(transform.position + (Vector3)new Vector2(2 * Mathf.Sign(deltaX), -1), new Vector2(0, -1));
                        Debug.DrawRay(ray.origin, ray.direction);
                        if (Physics.Raycast(ray, out hit, 1, (int)collisionMask))
                        {
                            Vector3 position = transform.position;
                            position.x = transform.position.x + deltaX;
                            transform.position = position;
                        }
                    }
                    offset.x = offset.x - 0.0833333f;
                    // Reverse wraps below 0 to frame 5, so from 0 the six frames are 5, 4, 3, 2,
                    // 1, 0.
                    if (offset.x < 0)
                    {
                        offset.x = 0.4166667f;
                    }
                    GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
                    i2 += 1;
                }
            }
            // Back to the standing frame between cycles.
            offset.x = 0f;
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        }
        yield return new WaitForSeconds(tempoBase);
        // One more tempoBase pause, then the next action is rolled.
        NextAttack();
    }
}
