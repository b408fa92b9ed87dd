/*
 * Moves a detached head that bounces vertically under its own gravity and walks horizontally,
 * reversing at walls. FixedUpdate integrates the vertical speed deltaY and resets it to a jump
 * speed on landing. It then walks like the full enemy, but without ledge checks.
 */
using System;
using UnityEngine;

[Serializable]
public class MarvinHeadAlone : MonoBehaviour
{
    [HideInInspector]
    public Ray ray;
    [HideInInspector]
    public RaycastHit hit;
    public LayerMask collisionMask;
    [HideInInspector]
    public float deltaY;
    public float alturaPulo;
    public float velocidade;
    [HideInInspector]
    public float gravidade;
    public bool gravidadeInvertida;	

    public virtual void Start()
    {
        // Here +1 means normal gravity; the spawner may set gravidadeInvertida and deltaY before
        // Start runs, so this check sees them.
        gravidade = 1;
        if (gravidadeInvertida)
        {
            gravidade = -gravidade;
        }
        if (GameObject.FindWithTag("Player") != null)
        {
            velocidade = Mathf.Sign(GameObject.FindWithTag("Player").transform.position.x - transform.position.x) * Mathf.Abs(velocidade);
        }
        Vector3 scale = transform.localScale;
        scale.x = -Mathf.Sign(velocidade);
        transform.localScale = scale;
    }

    public virtual void FixedUpdate()
    {
        // Accelerates at 30 units/s² against gravidade; inside FixedUpdate, Time.deltaTime is the
        // fixed step.
        this.deltaY += -30 * Time.deltaTime * gravidade;
        ray = new Ray(transform.position + (Vector3) new Vector2(0, -gravidade / 2), new Vector2(0, deltaY));
        // Bounces only while moving toward the floor and the floor lies within this step's travel;
        // the position is not advanced on that step. For example, alturaPulo = 10 reaches its apex
        // after 10/30 ≈ 0.33 s.
        if (((deltaY > 0 && gravidade < 0) || (deltaY < 0 && gravidade > 0)) && Physics.Raycast(ray, out  hit, Mathf.Abs(deltaY) * Time.deltaTime, collisionMask.value))
        {
            Debug.DrawRay(ray.origin, ray.direction);
            deltaY = alturaPulo * gravidade;
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + deltaY * Time.deltaTime, transform.position.z);
        }
        ray = new Ray(transform.position + (Vector3) new Vector2(Mathf.Sign(velocidade) * 0.5f, 0), new Vector2(velocidade, 0));
        if (Physics.Raycast(ray, out  hit, Mathf.Abs(velocidade) * Time.deltaTime, collisionMask.value))
        {
            velocidade = -velocidade;
            Vector3 scale = transform.localScale;
            scale.x = -Mathf.Sign(velocidade);
            transform.localScale = scale;
        }
        transform.position = new Vector3(transform.position.x + velocidade * Time.deltaTime, transform.position.y, transform.position.z);
    }
}
