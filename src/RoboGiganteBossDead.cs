/*
 * Two-stage boss death. A non-ragDoll instance polls until both eye objects are destroyed, then
 * spawns myDeath, copies its own child and grandchild positions onto it, and removes itself. A
 * ragDoll instance runs the finale once: it stops the music and the boss bar, briefly slows time,
 * and shakes the camera for three seconds. It then restores the camera height and enables the
 * level exit before destroying itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RoboGiganteBossDead : MonoBehaviour
{

    [HideInInspector]
    public float originalCameraY;
    [HideInInspector]
    public GameObject bossMusic;
    public bool ragDoll;
    [HideInInspector]
    public GameObject player;
    [HideInInspector]
    public GameObject particleObj;
    public GameObject eye1;
    public GameObject eye2;
    public GameObject myDeath;
    [HideInInspector]
    public GameObject deathAtual;

    public virtual IEnumerator Start()
    {

        if (ragDoll == true)
        {
            particleObj = GameObject.Find("MinhaParticula");
            particleObj.SetActive(false);
            bossMusic = GameObject.Find("BossMusic");
            Destroy(GameObject.Find("BossBar"));
            bossMusic.SetActive(false);
            // WaitForSeconds counts scaled time, so at timeScale 0.1 the 0.3-second wait lasts
            // about 3 real seconds.
            Time.timeScale = 0.1f;
            yield return new WaitForSeconds(0.3f);
            Time.timeScale = 1;
            particleObj.SetActive(true);
            // The camera height is saved before shaking so it can be put back exactly afterwards.
            originalCameraY = GameObject.Find("CameraOrto").transform.position.y;
            (GameObject.Find("CameraOrto").GetComponent(typeof(Shake)) as Shake).enabled = true;
            NewCameraMovement.forceShake = true;
            yield return new WaitForSeconds(3);
            NewCameraMovement.forceShake = false;
            (GameObject.Find("CameraOrto").GetComponent(typeof(Shake)) as Shake).enabled = false;
            GameObject.Find("CameraOrto").transform.position = new Vector3(GameObject.Find("CameraOrto").transform.position.x, originalCameraY, GameObject.Find("CameraOrto").transform.position.z);
            (GetComponent(typeof(SoundCombo)) as SoundCombo).enabled = false;
            (GameObject.Find("SairFase").GetComponent(typeof(sairFase)) as sairFase).enabled = true;
            Destroy(gameObject);
        }

        else
        {
            while (true)
            {
                yield return new WaitForSeconds(0.16f);
                // A destroyed Unity object compares equal to null, so this fires once both eyes
                // are gone. The check runs every 0.16 seconds.
                if (eye1 == null && eye2 == null)
                {
                    deathAtual = (Instantiate(myDeath, transform.position, Quaternion.Euler(Vector3.zero)) as GameObject);
                    // Matching the child and grandchild positions keeps the death object's parts
                    // where the living boss's parts were.
                    deathAtual.transform.GetChild(0).transform.position = transform.GetChild(0).transform.position;
                    deathAtual.transform.GetChild(0).transform.GetChild(0).transform.position = transform.GetChild(0).transform.GetChild(0).transform.position;
                    Destroy(gameObject);
                }
            }
        }

    }
}
