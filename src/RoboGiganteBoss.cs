/*
 * Giant boss that rises, sweeps left and right between two x limits, and after a set number of
 * passes sinks, spawns a thunder-ball combo, then reappears at a random x. Start drives everything
 * as one coroutine that polls the position every 0.2 seconds, while a Move component does the
 * actual motion. Update only eases the camera back to its starting height while returnToPos is
 * set. Camera shakes are requested through the static NewCameraMovement.shake flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RoboGiganteBoss : MonoBehaviour
{

    public float extremaDireitaX;
    public float extremaEsquerdaX;
    public float extremoY;
    public GameObject thunderBallCombo;
    public int numeroDeVoltasParaCombo;


    [HideInInspector]
    public GameObject camOrto;
    [HideInInspector]
    public bool returnToPos;
    [HideInInspector]
    public float originalCameraY;
    /// <summary>
    /// Counts 0.2-second polls across all phases and is never reset between them, so a shake is
    /// requested about every 1.2 seconds of travel.
    /// </summary>
    [HideInInspector]
    public int shakeCheck;
    [HideInInspector]
    public Vector3 originPos;

    /// <summary>
    /// Counts passes between combos. It is also reused as the one-second counter while sinking.
    /// </summary>
    public int i;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        camOrto = GameObject.Find("CameraOrto");
        originalCameraY = GameObject.Find("CameraOrto").transform.position.y;
        (GameObject.Find("CameraOrto").GetComponent(typeof(Shake)) as Shake).enabled = true;

        originPos = transform.localPosition;

        while (gameObject.transform.localPosition.y < extremoY) yield return new WaitForSeconds(0.2f);
        (GetComponent(typeof(Move)) as Move).movement = new Vector2(3, 0);
        yield return new WaitForSeconds(1);

        (GameObject.Find("CameraOrto").GetComponent(typeof(Shake)) as Shake).enabled = false;

        returnToPos = true;
        // During these 0.3 seconds, Update moves the camera up to 2.1 units (7 per second) toward
        // its original height.
        yield return new WaitForSeconds(0.3f);
        returnToPos = false;

        while (true)
        {
            Debug.Log("oi");
            // Each trip adds 2 to i, so only even counts are exact. With numeroDeVoltasParaCombo =
            // 3, the check passes at i = 0 and 2, and the combo starts at i = 4, after two full
            // round trips.
            if (i < numeroDeVoltasParaCombo)
            {
                (GetComponent(typeof(Move)) as Move).movement = new Vector2(3, 0);
                while (gameObject.transform.localPosition.x < extremaDireitaX)
                {
                    yield return new WaitForSeconds(0.2f);
                    shakeCheck++;
                    if (shakeCheck == 6)
                    {
                        shakeCheck = 0;
                        NewCameraMovement.shake = true;
                    }
                }
                i++;
                (GetComponent(typeof(Move)) as Move).movement = new Vector2(-3, 0);
                while (gameObject.transform.localPosition.x > extremaEsquerdaX)
                {
                    yield return new WaitForSeconds(0.2f);
                    shakeCheck++;
                    if (shakeCheck == 6)
                    {
                        shakeCheck = 0;
                        NewCameraMovement.shake = true;
                    }
                }
                i++;
            }
            else
            {
                i = 0;

                (GetComponent(typeof(Move)) as Move).movement = new Vector2(0, -3);
                i = 0;
                // Sinks at 3 units per second for 5 seconds, with one shake each second.
                while (i < 5)
                {
                    yield return new WaitForSeconds(1);
                    NewCameraMovement.shake = true;
                    i++;
                }
                i = 0;
                // Spawned at a fixed world position, not relative to the boss.
                Instantiate(thunderBallCombo, new Vector3(247, 21, -5), Quaternion.Euler(Vector3.zero));
                (GetComponent(typeof(Move)) as Move).movement = new Vector2(0, 0);
                yield return new WaitForSeconds(10);
                // After the 10-second pause the boss jumps to a random x between the two limits
                // and rises back to extremoY before the sweeps start again.
                gameObject.transform.localPosition = new Vector3(Random.Range(extremaEsquerdaX, extremaDireitaX), gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
                (GetComponent(typeof(Move)) as Move).movement = new Vector2(0, 3);
                while (gameObject.transform.localPosition.y < extremoY)
                {
                    yield return new WaitForSeconds(0.2f);
                    shakeCheck++;
                    if (shakeCheck == 6)
                    {
                        shakeCheck = 0;
                        NewCameraMovement.shake = true;
                    }
                }


            }
        }
    }

    public virtual void Update()
    {
        if (returnToPos == true)
        {
            camOrto.transform.position = new Vector3(camOrto.transform.position.x, Mathf.MoveTowards(camOrto.transform.position.y, originalCameraY, 7 * Time.deltaTime), camOrto.transform.position.z);
        }
    }
}
