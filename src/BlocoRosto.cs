/*
 * Block that breaks when the player enters its trigger from the side chosen by
 * PlayerController.gravidade, then reappears. Child 1 is a crack overlay and child 0 is the solid
 * block, whose collider is turned off during the break.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BlocoRosto : MonoBehaviour
{
    public GameObject explosao;
    [HideInInspector]
    public int i;

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            // The player must be above the block when gravidade is positive and below it when
            // negative; at zero it never breaks.
            if (PlayerController.gravidade > 0 && hit.gameObject.transform.position.y > transform.position.y || PlayerController.gravidade < 0 && hit.gameObject.transform.position.y < transform.position.y)
            {
                collider.enabled = false;
                StartCoroutine_Auto(Crack());
            }
        }
    }

    public virtual IEnumerator Crack()
    {
        transform.GetChild(1).renderer.enabled = true;
        // The crack overlay is shown for 0.75 s before the block disappears.
        yield return new WaitForSeconds(0.75f);
        transform.GetChild(0).gameObject.collider.enabled = false;
        i = 0;
        for (; i < transform.GetChildCount(); i++)
            transform.GetChild(i).renderer.enabled = false;
        Instantiate(explosao, transform.position, Quaternion.Euler(Vector3.zero));
        yield return new WaitForSeconds(2);
        // After 2 s the solid block blinks three times (0.9 s), then its collider and the trigger
        // are re-enabled.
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
