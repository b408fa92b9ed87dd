/*
 * Checkpoints that save progress in shared static fields and, when the component is enabled, move
 * the characters and the camera to the checkpoint whose number matches the saved one.
 * OnTriggerEnter stores myNumber in checkNumber and, in portal levels, copies
 * FundoCamera.camerasDestruidas into camerasSalvas. OnEnable reads both values back. Because both
 * fields are static, every checkpoint compares itself against the same saved number.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RealCheckPoint : MonoBehaviour
{

    [System.NonSerialized]
    public static float checkNumber;
    public bool horizontal;
    public bool vertical;
    public float myNumber;

    public GameObject startSection;
    public GameObject checkPointSection;
    public GameObject mainCharacters;
    public GameObject cameraOrto;
    public Vector3 cameraOrtoPos;
    public Vector3 mainCharactersPos;
    public bool fasePortal;

    [System.NonSerialized]
    [HideInInspector]
    public static float camerasSalvas;

    public virtual void OnEnable()
    {
        // In a portal level where checkNumber is still 0, both the saved and the live
        // destroyed-camera counts start again from zero.
        if (fasePortal == true && checkNumber == 0)
        {
            camerasSalvas = 0;
            FundoCamera.camerasDestruidas = 0;
        }

        cameraOrto = GameObject.Find("CameraOrto");
        // Only the checkpoint whose myNumber equals the saved number restores. Both movement flags
        // are cleared first, so the camera moves only along the axes this checkpoint enables.
        if (checkNumber == myNumber)
        {
            mainCharacters.transform.position = mainCharactersPos;
            cameraOrto.transform.position = cameraOrtoPos;
            cameraOrto.GetComponent<NewCameraMovement>().moveVertical = false;
            cameraOrto.GetComponent<NewCameraMovement>().moveHorizontal = false;
            if (vertical == true) { cameraOrto.GetComponent<NewCameraMovement>().moveVertical = true; }
            if (horizontal == true) { cameraOrto.GetComponent<NewCameraMovement>().moveHorizontal = true; }
            if (fasePortal == true) { FundoCamera.camerasDestruidas = (int)camerasSalvas; }

            checkPointSection.SetActive(true);
            Destroy(startSection);
            collider.enabled = false;
            // Offset 0.8 is the frame the activation animation ends on, so a restored checkpoint
            // looks already taken.
            transform.GetChild(0).renderer.material.SetTextureOffset("_MainTex", new Vector2(0.8f, 0));
        }
    }

    public virtual IEnumerator OnTriggerEnter(Collider hit)
    {
        // Only colliders on layer 9 activate it. The collider is turned off at once so the trigger
        // cannot fire a second time.
        if (hit.gameObject.layer == 9)
        {
            if (fasePortal == true) { camerasSalvas = FundoCamera.camerasDestruidas; }
            checkNumber = myNumber;
            collider.enabled = false;


            // Without an AudioSource the checkpoint is still saved, but the frame animation is
            // skipped. With one, the offset steps through 0.2, 0.4, 0.6 and 0.8 every 0.2 seconds,
            // and then the child's first child is shown.
            if (audio != null)
            {
                audio.Play();
                yield return new WaitForSeconds(0.2f);
                transform.GetChild(0).renderer.material.SetTextureOffset("_MainTex", new Vector2(0.2f, 0));
                yield return new WaitForSeconds(0.2f);
                transform.GetChild(0).renderer.material.SetTextureOffset("_MainTex", new Vector2(0.4f, 0));
                yield return new WaitForSeconds(0.2f);
                transform.GetChild(0).renderer.material.SetTextureOffset("_MainTex", new Vector2(0.6f, 0));
                yield return new WaitForSeconds(0.2f);
                transform.GetChild(0).renderer.material.SetTextureOffset("_MainTex", new Vector2(0.8f, 0));
                transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }
}
