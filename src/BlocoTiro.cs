using System;
using UnityEngine;

[Serializable]
public class BlocoTiro : MonoBehaviour
{
    public GameObject explosao;

    public virtual void OnCollisionEnter(Collision hit)
    {
        // Layer-8 hits break this block only while CharacterStats.tiro equals 1; other hits leave
        // it intact.
        if (hit.gameObject.layer == 8 && CharacterStats.tiro == 1)
        {
            Instantiate(explosao, transform.position, Quaternion.Euler(Vector3.zero));
            Destroy(gameObject);
        }
    }
}
