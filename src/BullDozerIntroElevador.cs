/*
 * After a delay of tempo seconds, activates the bulldozer, sets the camera shake flag, then
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BullDozerIntroElevador : MonoBehaviour
{
    public GameObject bullDozer;
    public float tempo;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(tempo);
        bullDozer.SetActive(true);
        NewCameraMovement.shake = true;
        Destroy(gameObject);
    }
}
