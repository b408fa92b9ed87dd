/*
 * Breakable block that counts hits from objects named "BalaRoboMontaria(Clone)", flashing on each
 * hit and exploding once the count exceeds vidaTotal.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BlocoRoboGigante : MonoBehaviour
{
    [HideInInspector]
    public bool flashing;
    [HideInInspector]
    public GameObject bala;
    [HideInInspector]
    public float vida;
    public float vidaTotal;
    [HideInInspector]
    public Shader flashShader;
    public Shader originalShader;
    public GameObject explosao;

    public virtual void Start()
    {
        flashShader = Shader.Find("GUI/Text Shader");
    }

    public virtual void OnCollisionEnter(Collision hit)
    {
        if (hit.gameObject.name == "BalaRoboMontaria(Clone)")
        {
            StartCoroutine_Auto(Flash());
            vida += 1;
            // The block breaks only when the count goes above vidaTotal: with vidaTotal 3 it
            // survives three hits and breaks on the fourth.
            if (!(vida <= vidaTotal))
            {
                Instantiate(explosao, transform.position, Quaternion.Euler(Vector3.zero));
                Destroy(gameObject);
            }
        }
    }

    public virtual IEnumerator Flash()
    {
        // The flashing flag stops flashes from overlapping, but hits during a flash still count
        // toward vida.
        if (!flashing)
        {
            flashing = true;
            audio.Play();
            renderer.material.shader = flashShader;
            yield return new WaitForSeconds(0.1f);
            renderer.material.shader = originalShader;
            yield return new WaitForSeconds(0.1f);
            flashing = false;
        }
    }
}
