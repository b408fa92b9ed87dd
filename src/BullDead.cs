/*
 * Removes the object named FimBoss at once, then destroys itself after four seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BullDead : MonoBehaviour
{

    public virtual IEnumerator Start()
    {
        Destroy(GameObject.Find("FimBoss"));
        yield return new WaitForSeconds(4);
        Destroy(gameObject);
    }
}
