/*
 * Drives a two-part walking enemy, with a head object and a body object, that paces left and
 * right, turns at walls and ledges, and respawns at its starting point. While it is alive, Update
 * moves the root every frame. When either part is deactivated, it either spawns a free bouncing
 * head or zeroes the body's EnemyHit life. Morreu then moves everything back to originPos after
 * 0.2 seconds. The enemy stays dead until both parts are active again; Update then repositions
 * them and resumes walking toward the player.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Marvin : MonoBehaviour
{
    [HideInInspector]
    public Ray ray;
    [HideInInspector]
    public RaycastHit hit;
    public LayerMask collisionMask;
    [HideInInspector]
    public float deltaY;
    public GameObject cabecaObj;
    [HideInInspector]
    public GameObject cabecaObjAtual;
    public GameObject cabecaSpawner;
    public GameObject corpoSpawner;
    [HideInInspector]
    public Vector3 originPos;
    public float velocidade;
    public GameObject cabeca;
    public GameObject corpo;
    [HideInInspector]
    public bool morto;
    [HideInInspector]
    public float gravidade;
    public bool gravidadeInvertida;	

    public virtual void OnEnable()
    {
        if (GameObject.FindWithTag("Player") != null)
        {
            // Keeps the speed's magnitude but points it toward the player's x; with no tagged
            // Player the inspector sign is kept.
            velocidade = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - transform.position.x) * Mathf.Abs(velocidade);
        }
        Vector3 scale = transform.localScale;
        // Facing is stored in scale.x: a positive speed gives -1 and a negative speed gives +1,
        // and any earlier magnitude of scale.x becomes 1.
        scale.x = -Mathf.Sign(velocidade);
        transform.localScale = scale;
    }

    public virtual void Start()
    {
        // Here -1 means normal gravity, the opposite of MarvinHeadAlone, which uses +1; the sign
        // sets the ledge probe direction and the respawn offsets.
        gravidade = -1;
        if (gravidadeInvertida)
        {
            gravidade = -gravidade;
        }
        // Starting dead makes the first Update with both parts active run the respawn block, which
        // places head and body relative to originPos.
        morto = true;
        originPos = transform.position;
    }

    public virtual void Update()
    {
        if (!morto)
        {
            // The wall probe starts half a unit ahead along the walking direction and reaches only
            // as far as this frame's step, so the turn happens just before contact.
            ray = new Ray(transform.position + (Vector3) new Vector2(Mathf.Sign(velocidade) * 0.5f, 0), new Vector2(velocidade, 0));
            if (Physics.Raycast(ray, out  hit, Mathf.Abs(velocidade) * Time.deltaTime, collisionMask.value))
            {
                velocidade = -velocidade;
                Vector3 scale = transform.localScale;
                scale.x = -Mathf.Sign(velocidade);
                transform.localScale = scale;
            }
            // The ledge probe starts at the same forward point and reaches one unit in the gravity
            // direction; finding no ground there turns the walker back.
            ray = new Ray(transform.position + (Vector3) new Vector2(Mathf.Sign(velocidade) * 0.5f, 0), new Vector2(0, gravidade));
            if (Physics.Raycast(ray, out  hit, 1, collisionMask.value) == false)
            {
                velocidade = -velocidade;
                Vector3 scale = transform.localScale;
                scale.x = -Mathf.Sign(velocidade);
                transform.localScale = scale;
            }
            transform.position = new Vector3(transform.position.x + velocidade * Time.deltaTime, transform.position.y, transform.position.z);
            // Death is found by polling the parts' active flags each frame.
            if (cabeca.active == false || corpo.active == false)
            {
                // When only the body was lost, a free MarvinHeadAlone is spawned at the head's
                // spot with the head's FireBallKick vertical speed, and with inverted gravity when
                // this object is flipped vertically; both are set before its Start runs.
                if (corpo.active == false && cabeca.active == true)
                {
                    cabecaSpawner.transform.position = corpo.transform.position;
                    cabecaObjAtual = GameObject.Instantiate(cabecaObj, cabeca.transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
                    ((MarvinHeadAlone) cabecaObjAtual.GetComponent(typeof(MarvinHeadAlone))).deltaY = ((FireBallKick) cabeca.GetComponent(typeof(FireBallKick))).deltaY;
                    if (transform.localScale.y < 0)
                    {
                        ((MarvinHeadAlone) cabecaObjAtual.GetComponent(typeof(MarvinHeadAlone))).gravidadeInvertida = true;
                    }
                    // The attached head stays active but is parked 50 units above, out of play,
                    // until a respawn moves it back.
                    cabeca.transform.position = new Vector3(transform.position.x, cabeca.transform.position.y + 50, transform.position.z);
                }
                else
                {
                    ((EnemyHit) corpo.GetComponent(typeof(EnemyHit))).life = 0;
                }
                // Setting morto stops this block from re-running while Morreu waits its 0.2
                // seconds.
                StartCoroutine(Morreu());
                morto = true;
            }
        }
        // This respawn gate runs on the first frame after Start and again whenever both parts are
        // active while the enemy is dead.
        if (morto && cabeca.active && corpo.active)
        {
            morto = false;
            transform.position = this.originPos;
            corpo.transform.position = this.originPos;
            // With originPos.y = 10 and gravidade = -1, the body goes to about 9.917 and the head
            // 2 above it, to about 11.917; inverted gravity mirrors both offsets.
            corpo.transform.position = new Vector3(transform.position.x, corpo.transform.position.y + 0.08313823f * gravidade, transform.position.z);
            cabeca.transform.position = this.corpo.transform.position;
            cabeca.transform.position = new Vector3(transform.position.x, cabeca.transform.position.y + 2 * -gravidade, transform.position.z);
            cabecaSpawner.transform.position = this.originPos;
            corpoSpawner.transform.position = this.originPos;
            if (GameObject.FindWithTag("Player") != null)
            {
                velocidade = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - transform.position.x) * Mathf.Abs(velocidade);
            }
            Vector3 scale = transform.localScale;
            scale.x = -Mathf.Sign(velocidade);
            transform.localScale = scale;
        }
    }

    /// <summary>
    /// Repeats the respawn positioning after 0.2 seconds but does not revive, so revival still
    /// waits for both parts to be active.
    /// </summary>
    public virtual IEnumerator Morreu()
    {
        yield return new WaitForSeconds(0.2f);
        transform.position = this.originPos;
        corpo.transform.position = this.originPos;
        corpo.transform.position = new Vector3(transform.position.x, corpo.transform.position.y + 0.08313823f * gravidade, transform.position.z);
        cabeca.transform.position = this.corpo.transform.position;
        cabeca.transform.position = new Vector3(transform.position.x, cabeca.transform.position.y + 2 * -gravidade, transform.position.z);
        cabecaSpawner.transform.position = this.originPos;
        corpoSpawner.transform.position = this.originPos;
    }
}
