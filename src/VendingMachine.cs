/*
 * An enemy that turns to face the player when enabled, then cycles forever: three throws that each
 * spawn a randomly chosen can prefab, then a jump or a crouch. The cycle is a chain of coroutines,
 * each of which calls Next when it ends. Sprite frames are picked by shifting the material's
 * texture offset in steps of 0.25 across and 0.5 down. Field i counts throws. A jumper waits in
 * Jump for EndJump to restart the chain.
 */
using UnityEngine;
using System.Collections;

public class VendingMachine : MonoBehaviour
{
    [HideInInspector]
    public Vector2 offset;
    [HideInInspector]
    public float i;
    [HideInInspector]
    public Ray ray;
    [HideInInspector]
    public RaycastHit hit;
    [HideInInspector]
    public GameObject player;
    [HideInInspector]
    public GameObject lataAtual;
    [HideInInspector]
    public int random;
    public bool jumper;
    public GameObject[] latinha;
    public LayerMask collisionMask;

    public virtual void OnEnable()
    {
        offset = new Vector2(0, 0);
        renderer.material.SetTextureOffset("_MainTex", offset);
        player = GameObject.FindWithTag("Player");
        // The sign of local scale z doubles as the facing flag: player to the right gives y
        // rotation 180 and z -1, otherwise 0 and +1. Throw and both Jump raycasts read this sign.
        if (player.transform.position.x > transform.position.x)
        {
            var angles = transform.parent.eulerAngles;
            angles.y = 180;
            transform.parent.eulerAngles = angles;

            var scale = transform.localScale;
            scale.z = -1;
            transform.localScale = scale;
        }
        else
        {
            var angles = transform.parent.eulerAngles;
            angles.y = 0;
            transform.parent.eulerAngles = angles;
            var scale = transform.localScale;
            scale.z = 1;
            transform.localScale = scale;
        }
        // i starts at 0 here, so the first cycle always opens with a throw.
        Next();
    }

    public virtual IEnumerator Throw()
    {
        offset = new Vector2(0, 0);
        renderer.material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(0.15f);
        offset = new Vector2(0.25f, 0);
        renderer.material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(0.15f);
        offset = new Vector2(0.5f, 0);
        renderer.material.SetTextureOffset("_MainTex", offset);
        // The integer overload excludes its upper bound, giving 0, 1 or 2, so latinha needs at
        // least three entries.
        random = Random.Range(0, 3);
        Debug.Log(random);
        // The can's first child carries the Latinha flags: esquerda is set by default, and direita
        // replaces it whenever scale z is not exactly 1.
        lataAtual = (GameObject)Instantiate(latinha[random], transform.position, transform.rotation);
        ((Latinha) lataAtual.transform.GetChild(0).GetComponent(typeof (Latinha))).esquerda = true;
        if (transform.localScale.z != 1)
        {
            ((Latinha) lataAtual.transform.GetChild(0).GetComponent(typeof (Latinha))).direita = true;
            ((Latinha) lataAtual.transform.GetChild(0).GetComponent(typeof (Latinha))).esquerda = false;
        }

        // The can is moved 0.1 toward negative z and 0.6 down from the machine's position.
        Vector3 lataPosition = lataAtual.transform.position;
        lataPosition.z -= 0.1f;
        lataAtual.transform.position = lataPosition;
        lataPosition = lataAtual.transform.position;
        lataPosition.y -= 0.6f;
        lataAtual.transform.position = lataPosition;
        yield return new WaitForSeconds(0.15f);
        offset = new Vector2(0.25f, 0);
        renderer.material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(0.15f);
        offset = new Vector2(0, 0);
        renderer.material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(0.25f);
        offset = new Vector2(0, 0.5f);
        renderer.material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(0.25f);
        // Counting happens only after the full throw animation, so the next throw can't start
        // early.
        i += 1;
        Next();
    }

    public virtual void Next()
    {
        // Trace: i = 0, 1 and 2 each throw, giving three throws. At i = 3 the count resets and
        // Jump runs.
        if (i <= 2)
        {
            StartCoroutine(Throw()); //thrower animation
        }
        else
        {
            i = 0;
            StartCoroutine(Jump());
        }
    }

    public virtual IEnumerator Jump()
    {
        if (jumper)
        {
            // The ray starts one unit below the body and points along x at -scale.z, so z = -1
            // aims at +x. A wall hit closer than 5 units turns the enemy around.
            ray = new Ray(transform.position - (Vector3)new Vector2(0, 1),
                new Vector2(-transform.localScale.z, 0));
            Debug.DrawRay(ray.origin, ray.direction);

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask) && hit.distance < 5)
            {
                Vector3 angles = transform.parent.eulerAngles;
                angles.y += 180;
                transform.parent.eulerAngles = angles;

                Vector3 scale = transform.localScale;
                scale.z = -scale.z;
                transform.localScale = scale;
            }


            // The second ray starts two units ahead in the facing direction and points straight
            // down. Ground more than 1.8 below counts as a ledge and also turns the enemy. If both
            // rays trigger, the two flips cancel out.
            ray = new Ray(transform.position + new Vector3(-transform.localScale.z*2, 0, 0), new Vector2(0, -1));

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask) && hit.distance > 1.8f)
            {
                Vector3 angles = transform.parent.eulerAngles;
                angles.y += 180;
                transform.parent.eulerAngles = angles;

                Vector3 scale = transform.localScale;
                scale.z = -scale.z;
                transform.localScale = scale;
            }
        }
        offset = new Vector2(0, 0.5f);
        renderer.material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(0.15f);
        offset = new Vector2(0.25f, 0.5f);
        renderer.material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(0.15f);
        offset = new Vector2(0.5f, 0.5f);
        renderer.material.SetTextureOffset("_MainTex", offset);
        yield return new WaitForSeconds(0.15f);
        
        // A jumper plays the attached animation and never calls Next here. Only EndJump resumes
        // the cycle. The crouch frames run in reverse and call Next directly.
        if (jumper)
        {
            offset = new Vector2(0.75f, 0.5f);
            renderer.material.SetTextureOffset("_MainTex", offset);
            yield return new WaitForSeconds(0.15f);
            animation.Play();
            offset = new Vector2(0.75f, 0);
            renderer.material.SetTextureOffset("_MainTex", offset);
            yield return new WaitForSeconds(0.15f);

            offset = new Vector2(0.75f, 0.5f);
            renderer.material.SetTextureOffset("_MainTex", offset);
            yield return new WaitForSeconds(0.15f);
            offset = new Vector2(0.75f, 0);
            renderer.material.SetTextureOffset("_MainTex", offset);
            yield return new WaitForSeconds(0.15f);

            offset = new Vector2(0.75f, 0.5f);
            renderer.material.SetTextureOffset("_MainTex", offset);
            yield return new WaitForSeconds(0.15f);
            offset = new Vector2(0.75f, 0);
            renderer.material.SetTextureOffset("_MainTex", offset);
            yield return new WaitForSeconds(0.15f);
        }
        else
        {
            offset = new Vector2(0.5f, 0.5f);
            renderer.material.SetTextureOffset("_MainTex", offset);
            yield return new WaitForSeconds(0.15f);
            offset = new Vector2(0.25f, 0.5f);
            renderer.material.SetTextureOffset("_MainTex", offset);
            yield return new WaitForSeconds(0.15f);
            offset = new Vector2(0, 0.5f);
            renderer.material.SetTextureOffset("_MainTex", offset);
            yield return new WaitForSeconds(0.15f);
            Next();
        }

    }

    public virtual void EndJump()
    {
        animation.Stop();
        // The parent is moved to the child's animated world position, then the child is snapped
        // back onto the parent, so the jump's displacement stays after the animation stops.
        transform.parent.transform.position = transform.position;
        transform.position = transform.parent.position;
        // i was reset in Next before the jump, so the cycle resumes with throws.
        Next();
    }
}
