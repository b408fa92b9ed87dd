/*
 * Boss behaviour that loops between two attacks chosen at random. Start waits one second, then
 * NextAttack turns to face the player and starts either Jump or Sword. Each of those restarts
 * NextAttack when it finishes, so the coroutines form an endless chain. deltaX, set by LookPlayer,
 * is shared: Sword uses it to aim the projectile, and Update uses it to move the parent while
 * jumping.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RedRanger : MonoBehaviour
{

    public int aleatorio;
    public GameObject fire;
    [HideInInspector]
    public GameObject fireAtual;
    /// <summary>
    /// Signed horizontal speed, -6 or 6 after LookPlayer. It keeps its old value when no Player is
    /// found.
    /// </summary>
    [HideInInspector]
    public float deltaX;
    [HideInInspector]
    public bool jumping;
    public LayerMask collisionMask;
    [HideInInspector]
    public Ray ray;
    [HideInInspector]
    public RaycastHit hit;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
        StartCoroutine(NextAttack());
    }

    public virtual IEnumerator NextAttack()
    {
        yield return new WaitForSeconds(0.7f);
        LookPlayer();
        // Random.Range with int bounds excludes the upper bound, so the result is 0 or 1 with
        // equal odds.
        aleatorio = Random.Range(0, 2);
        if (aleatorio == 0) StartCoroutine(Jump());
        else StartCoroutine(Sword());
    }

    public virtual IEnumerator Sword()
    {
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0.3333f, 0));
        fireAtual = (Instantiate(fire, transform.position + new Vector3(0, -1, 0), Quaternion.Euler(Vector3.zero)) as GameObject);
        // With deltaX = 6 the projectile gets an x scale of -1.5, is placed 1.5 units to the
        // right, and its Move.movement.x becomes 9. With -6, every sign flips.
        fireAtual.transform.localScale = new Vector3(-deltaX / 4, fireAtual.transform.localScale.y, fireAtual.transform.localScale.z);
        fireAtual.transform.position = new Vector3(fireAtual.transform.position.x + deltaX / 4, fireAtual.transform.position.y, fireAtual.transform.position.z);
        (fireAtual.GetComponent(typeof(Move)) as Move).movement.x = deltaX * 1.5f;
        yield return new WaitForSeconds(0.3f);
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
        StartCoroutine(NextAttack());
    }

    public virtual IEnumerator Jump()
    {
        animation.Play();
        jumping = true;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0.66666f, 0));
        yield return new WaitForSeconds(0.9f);
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
        jumping = false;
        StartCoroutine(NextAttack());
    }

    public virtual void Update()
    {
        if (jumping == true)
        {
            transform.parent.transform.position = new Vector3(transform.parent.transform.position.x + deltaX * Time.deltaTime, transform.parent.transform.position.y, transform.parent.transform.position.z);
            ray = new Ray(transform.position, new Vector2(deltaX, 0));
            // A hit within 1 unit in the moving direction sets deltaX to 0, which stops horizontal
            // motion for the rest of the 0.9-second jump. The next LookPlayer sets it again.
            if (Physics.Raycast(ray, out hit, 1, collisionMask)) deltaX = 0;
        }
    }

    public virtual void LookPlayer()
    {
        if (GameObject.FindWithTag("Player") != null)
        {
            deltaX = -6;
            // A positive x scale faces left. It is mirrored, and the speed flipped, when the
            // player is to the right.
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            if (GameObject.FindWithTag("Player").transform.position.x > transform.position.x)
            {
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                deltaX = 6;
            }
        }
    }
}
