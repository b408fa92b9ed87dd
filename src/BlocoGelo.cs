/*
 * Ice block that cracks and breaks when the player touches its trigger, then comes back. Child 0
 * is the solid block with its own collider; children from index 1 on are crack overlays revealed
 * in order.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BlocoGelo : MonoBehaviour
{
    public GameObject blocoDestruido;
    [HideInInspector]
    public int i;

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            // The trigger is disabled so the break runs once, and it is only turned back on at the
            // very end.
            collider.enabled = false;
            StartCoroutine_Auto(Crack());
        }
    }

    public virtual IEnumerator Crack()
    {
        i = 1;
        // One overlay appears every 0.15 s; with four children, three overlays take 0.45 s.
        while (i < transform.GetChildCount())
        {
            transform.GetChild(i).renderer.enabled = true;
            yield return new WaitForSeconds(0.15f);
            i++;
        }
        transform.GetChild(0).gameObject.collider.enabled = false;
        i = 0;
        for (; i < transform.GetChildCount(); i++)
            transform.GetChild(i).renderer.enabled = false;
        Instantiate(blocoDestruido, transform.position, Quaternion.Euler(Vector3.zero));
        yield return new WaitForSeconds(2);
        // After a 2 s gap the solid block blinks three times over 0.9 s before it blocks again.
        i = 0;
        while (i < 3)
        {
            transform.GetChild(0).renderer.enabled = true;
            yield return new WaitForSeconds(0.15f);
            transform.GetChild(0).renderer.enabled = false;
            yield return new WaitForSeconds(0.15f);
            i++;
        }
        transform.GetChild(0).renderer.enabled = true;
        transform.GetChild(0).gameObject.collider.enabled = true;
        collider.enabled = true;
    }
}
