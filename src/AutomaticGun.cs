/*
 * Loops a gun between two firing phases: Fire1 shows the straight sprite and shoots from gun1,
 * Fire2 shows the diagonal object and shoots from gun2. Each coroutine starts the other as it
 * ends, so only one runs at a time and they can share the counter i.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AutomaticGun : MonoBehaviour
{

    public GameObject flash;
    public GameObject diagonal;
    public GameObject diagonalFlash;
    public Transform gun1;
    public Transform gun2;
    public GameObject bala;
    [HideInInspector]
    public GameObject balaAtual;
    [HideInInspector]
    public int i;

    void Start()
    {
        StartCoroutine(Fire1());
    }

    IEnumerator Fire1()
    {
        renderer.enabled = true;
        diagonal.SetActive(false);
        yield return new WaitForSeconds(0.1f);

        // Four blinks of 0.2 s each; with the 0.1 s lead-in and three 0.1 s shots, each phase
        // lasts 1.2 s.
        for (i = 0; i < 4; i++)
        {
            flash.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            flash.SetActive(false);
            yield return new WaitForSeconds(0.1f);
        }

        for (i = 0; i < 3; i++)
        {
            // Bullets spawn only while either sprite is visible to a camera, but the waits still
            // run, keeping the timing.
            if (renderer.isVisible || diagonal.renderer.isVisible)
            {
                // Facing follows localScale.x: with 1 the bullet turns 50 degrees and moves (-8,
                // -8), left and down; with -1 it moves (8, -8).
                balaAtual = (GameObject)Instantiate(bala, gun1.position, Quaternion.Euler(new Vector3(0, 0, transform.localScale.x * 50)));
                (balaAtual.GetComponent("BalaInimiga") as BalaInimiga).tempo = 2;
                (balaAtual.GetComponent("Move") as Move).movement = new Vector3(-transform.localScale.x * 8, -8, 0);
            }
            yield return new WaitForSeconds(0.1f);
        }

        StartCoroutine(Fire2());
    }

    IEnumerator Fire2()
    {
        renderer.enabled = false;
        diagonal.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        for (i = 0; i < 4; i++)
        {
            diagonalFlash.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            diagonalFlash.SetActive(false);
            yield return new WaitForSeconds(0.1f);
        }

        for (i = 0; i < 3; i++)
        {
            if (renderer.isVisible || diagonal.renderer.isVisible)
            {
                // Flatter shot: with localScale.x 1, 25 degrees and movement (-12, -6).
                balaAtual = (GameObject)Instantiate(bala, gun2.position, Quaternion.Euler(new Vector3(0, 0, transform.localScale.x * 25)));
                (balaAtual.GetComponent("BalaInimiga") as BalaInimiga).tempo = 2;
                (balaAtual.GetComponent("Move") as Move).movement = new Vector3(-transform.localScale.x * 12, -6, 0);
            }
            yield return new WaitForSeconds(0.1f);
        }

        StartCoroutine(Fire1());
    }
}
