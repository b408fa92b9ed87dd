/*
 * Runs a boss encounter. Start caches this object's transform and the camera's transform, and
 * Update uses both every frame to ease the object toward a point 9.25 units right of the camera.
 * Once StartAnimations runs as a coroutine, it shows the boss bar and music, then after eight
 * seconds starts an endless missile loop.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class OptimusPrime : MonoBehaviour
{
    public GameObject bossMusic;

    public GameObject bossBar;

    public float tempoMissil;

    public GameObject missil;

    [HideInInspector]
    public GameObject missilAtual;

    [HideInInspector]
    public float contador;

    [HideInInspector]
    public float i;

    [HideInInspector]
    public Transform myTransform;

    [HideInInspector]
    public Transform camTrans;

    public virtual void Start()
    {
        this.camTrans = GameObject.Find("CameraOrto").transform;
        this.myTransform = transform;
    }

    public virtual IEnumerator StartAnimations()
    {
        this.camTrans = GameObject.Find("CameraOrto").transform;
        Animation anim = GetComponent<Animation>();
        anim.clip = anim.GetClip("OptimusPrimeLoop");
        anim.Play();
        GameObject.Find("OptimusPrimeGun").GetComponent<Animation>().Play();
        GameObject.Find("HUD").GetComponent<AudioSource>().volume = 0f;
        this.bossBar.SetActive(true);
        yield return new WaitForSeconds(1f);
        this.bossMusic.SetActive(true);
        yield return new WaitForSeconds(7f);
        StartCoroutine(this.BeginMissles());
    }

    public virtual IEnumerator BeginMissles()
    {
        this.contador = 0;
        while (true)
        {
            // contador goes 1, 2, then back to 0, so missiles spawn in turn 3 and 1.5 units below
            // the camera.
            this.contador += 1;
            if (this.contador == 1)
            {
                this.i = 3;
            }
            if (this.contador == 2)
            {
                this.i = 1.5f;
                this.contador = 0;
            }
            // The wait comes before each spawn, so the first missile appears tempoMissil seconds
            // after the loop starts.
            yield return new WaitForSeconds(this.tempoMissil);
            this.missilAtual = (GameObject)Instantiate(this.missil, new Vector3(this.camTrans.position.x + 13, this.camTrans.position.y - this.i, -3f), Quaternion.Euler(Vector3.zero));
            Vector3 scale = this.missilAtual.transform.localScale;
            // Mirrors the missile horizontally to match its leftward movement.
            scale.x = -scale.x;
            this.missilAtual.transform.localScale = scale;
            this.missilAtual.GetComponent<Move>().movement.x = -2;
            this.missilAtual.name = "Missil";
        }
    }

    public virtual void Update()
    {
        Vector3 position = this.myTransform.position;
        // At 60 fps the factor is 0.15, so each frame closes 15% of the remaining gap.
        position.x = Mathf.Lerp(position.x, this.camTrans.position.x + 9.25f, 9 * Time.deltaTime);
        this.myTransform.position = position;
    }
}
