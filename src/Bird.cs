/*
 * Moves a flock of birds that fly horizontally, then turn back diagonally toward the player. The
 * leader (filho false) spawns its followers behind it in SpawnFilho and decides where to turn. In
 * Movement it gives each follower its turning x (destinoX), and in DesligarFilhos the height at
 * which to level off (destinoY). Followers check those marks in Update and turn at the same
 * points, so they trace the leader's path.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Bird : MonoBehaviour
{
    [HideInInspector]
    public int j;
    [HideInInspector]
    public int i;
    /// <summary>
    /// Set on followers so they wait for destinoX before starting their own turn.
    /// </summary>
    [HideInInspector]
    public bool comeco;
    /// <summary>
    /// Zero means no mark has been given yet, for destinoX and destinoY alike.
    /// </summary>
    [HideInInspector]
    public float destinoX;
    [HideInInspector]
    public float destinoY;
    [HideInInspector]
    public bool vertical;
    [HideInInspector]
    public float deltaY;
    [HideInInspector]
    public Ray ray;
    [HideInInspector]
    public GameObject filhoAtual;
    [HideInInspector]
    public RaycastHit hit;
    public GameObject passaroFilho;
    public GameObject deathFX;
    public float atraso;
    public float velocity;
    public LayerMask collisionMask;
    public GameObject[] filhos;
    public bool filho;

    public virtual void OnEnable()
    {
        if (filho)
            comeco = true;
        vertical = false;
        Vector3 angles = transform.eulerAngles;
        angles.y = 0;
        transform.eulerAngles = angles;
        Vector3 scale = transform.localScale;
        scale.x = 2;
        transform.localScale = scale;
        // Default is facing and moving left (scale.x 2, negative speed); it is flipped only when
        // the player is to the right.
        velocity = -Mathf.Abs(velocity);
        if (!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
        {
            scale = transform.localScale;
            scale.x = -2;
            transform.localScale = scale;
            velocity = Mathf.Abs(velocity);
        }
        if (!filho)
        {
            StartCoroutine_Auto(SpawnFilho());
            StartCoroutine_Auto(Movement());
        }
    }

    public virtual void Update()
    {
        Vector3 position = transform.position;
        position.x = transform.position.x + velocity * Time.deltaTime;
        transform.position = position;
        if (comeco && filho && destinoX != 0)
            if (!(velocity <= 0) && transform.position.x > destinoX || !(velocity >= 0) && !(transform.position.x >= destinoX))
            {
                comeco = false;
                StartCoroutine_Auto(Movement());
            }
        if (vertical && !filho)
        {
            position = transform.position;
            position.y = transform.position.y + deltaY * 1.4f * Time.deltaTime;
            transform.position = position;
            // Casts opposite to the reversed horizontal speed; a hit on collisionMask makes the
            // leader level off and pass its height to the followers.
            ray = new Ray(transform.position, (Vector3)new Vector2(-Mathf.Sign(velocity), 0));
            Debug.DrawRay(ray.origin, ray.direction);
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, (int)collisionMask))
            {
                Vector3 scale = transform.localScale;
                scale.x = -transform.localScale.x;
                transform.localScale = scale;
                velocity = -velocity;
                vertical = false;
                DesligarFilhos();
            }
        }
        else
            if (vertical && filho)
            {
                position = transform.position;
                position.y = transform.position.y + deltaY * 1.4f * Time.deltaTime;
                transform.position = position;
                if (destinoY != 0)
                {
                    // Followers level off at the leader's recorded height once they pass it in
                    // their vertical direction.
                    if (deltaY > 0 && transform.position.y > destinoY || deltaY < 0 && transform.position.y < destinoY)
                    {
                        Vector3 scale = transform.localScale;
                        scale.x = -transform.localScale.x;
                        transform.localScale = scale;
                        velocity = -velocity;
                        vertical = false;
                    }
                }
            }
    }

    public virtual IEnumerator OnCollisionEnter(Collision bala)
    {
        if (bala.gameObject.name != "Gravity")
        {
            // Layer-8 objects are destroyed on contact unless tagged Bazooka.
            if (bala.gameObject.layer == 8 && bala.gameObject.tag != "Bazooka")
                Destroy(bala.gameObject);
            if (!filho)
            {
                DesligarFilhos();
                ((EnemyHit)GetComponent(typeof(EnemyHit))).life = 0;
            }
            else
            {
                if (bala.gameObject.tag == "Bazooka")
                    bala.gameObject.collider.enabled = true;
                Instantiate(deathFX, transform.position, transform.rotation);
                // The follower is destroyed one frame after the effect is spawned.
                yield return null;
                Destroy(gameObject);
            }
        }
    }

    public virtual void DesligarFilhos()
    {
        i = 0;
        for (; i < filhos.Length; i++)
            if (filhos[i] != null)
                ((Bird)filhos[i].GetComponent(typeof(Bird))).destinoY = transform.position.y;
    }

    /// <summary>
    /// Reverses horizontal speed and starts a diagonal climb or dive toward the player at half the
    /// speed, times 1.4 in Update. Example: velocity -4 becomes 4 and deltaY is -2 (or 2 if the
    /// player is higher), giving 2.8 units/s vertically.
    /// </summary>
    public virtual IEnumerator Movement()
    {
        if (!filho)
            yield return new WaitForSeconds(atraso);
        i = 0;
        for (; i < filhos.Length; i++)
            if (filhos[i] != null)
                ((Bird)filhos[i].GetComponent(typeof(Bird))).destinoX = transform.position.x;
        velocity = -velocity;
        vertical = true;
        deltaY = -Mathf.Abs(velocity) / 2;
        Vector3 scale = transform.localScale;
        scale.x = -transform.localScale.x;
        transform.localScale = scale;
        if (!(GameObject.FindWithTag("Player").transform.position.y <= transform.position.y))
            deltaY = Mathf.Abs(velocity) / 2;
    }

    public virtual void OnBecameInvisible()
    {
        if (filho)
            Destroy(gameObject);
    }

    public virtual IEnumerator SpawnFilho()
    {
        yield return null;
        j = 0;
        // Each follower's own OnEnable sets its velocity first; the loop's increment then
        // overwrites it with the leader's and stores it in filhos[j]. Spacing is 1.5 units per
        // index behind the leader: 1.5, 3.0, 4.5, and so on.
        for (; j < filhos.Length; ((Bird)filhoAtual.GetComponent(typeof(Bird))).velocity = velocity, filhos[j] = filhoAtual, j++)
            filhoAtual = (GameObject)Instantiate(passaroFilho, transform.position + (Vector3)new Vector2(1.5f * (j + 1) * -Mathf.Sign(velocity), 0), transform.rotation);
    }
}
