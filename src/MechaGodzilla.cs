/*
 * Controls a boss body that eases toward a target position and growls until its head is gone, then
 * stages the victory sequence. Start stores the origin and, every 0.4 s, retargets 4 units right
 * while the player is below playerYLimit; Update lerps toward that target. CheckForHead polls
 * every 0.4 s. Once the head reads null, it disables this component, destroys layer-17 objects,
 * freezes the player and stops the arena. It then runs a slow-motion beat and a 15-second finale,
 * marks this boss in CharacterStats.bossPassword and destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MechaGodzilla : MonoBehaviour
{
    public float playerYLimit;
    public GameObject bossBar;
    public int myNumber;
    public GameObject head;
    public GameObject explosao;
    public GameObject particula1;
    public GameObject particula2;
    [HideInInspector]
    public bool defetead;
    [HideInInspector]
    public int randomNum;
    [HideInInspector]
    public Transform myTransform;
    [HideInInspector]
    public Vector3 originalPos;
    [HideInInspector]
    public GameObject player;
    [HideInInspector]
    public Vector3 destinedPos;
    public virtual IEnumerator CheckForHead()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.4f);
            // Disabling the component stops Update and ends the Start and GodzillaSounds loops at
            // their next check, but this coroutine keeps running, because disabling a
            // MonoBehaviour does not stop its coroutines.
            if (head.gameObject == null)
            {
                this.enabled = false;
                DestroyGameObjectsWithLayer(17);
                // Movement, collisions, character switching and shooting are shut off so the
                // player stays frozen for the finale.
                if (GameObject.FindWithTag("Player") != null)
                {
                    player = GameObject.FindWithTag("Player");
                    ((PlayerController) player.GetComponent(typeof(PlayerController))).deltaX = 0;
                    PlayerController.stop = true;
                    player.collider.enabled = false;
                    ((ChangeCharacter) player.GetComponent(typeof(ChangeCharacter))).cantChange = true;
                    AimControl.canShoot = false;
                }
                GameObject.Find("BloqueioZila").transform.GetChild(0).gameObject.SetActive(true);
                ((Shake) GameObject.Find("MechaGodzillaJeep").GetComponent(typeof(Shake))).enabled = false;
                ((Rotate) GameObject.Find("MechaGodzillaJeepTire").GetComponent(typeof(Rotate))).enabled = false;
                ((Rotate) GameObject.Find("MechaGodzillaJeepTire2").GetComponent(typeof(Rotate))).enabled = false;
                ((Move) GameObject.Find("ConjuntoDePlataformas").GetComponent(typeof(Move))).enabled = false;
                ((Move) GameObject.Find("ConjuntoDePlataformas2").GetComponent(typeof(Move))).enabled = false;
                GameObject.Find("GodzillaArm").animation.Stop();
                GameObject.Find("GodzillaHand").animation.Stop();
                GameObject.Find("GodzillaHand").collider.enabled = false;
                GameObject.Find("GodzillaBody").animation.Stop();
                GameObject.Find("GodzillaBody").collider.enabled = false;
                GameObject.Find("GodzillaFoot").collider.enabled = false;
                GameObject.Find("GodzillaFull").animation.Stop();
                UnityEngine.Object.Destroy(GameObject.Find("LimiteEsquerdo"));
                UnityEngine.Object.Destroy(GameObject.Find("BossMusic"));
                UnityEngine.Object.Destroy(GameObject.Find("BossBar"));
                ((Move) GetComponent(typeof(Move))).enabled = true;
                // WaitForSeconds uses scaled time, so at timeScale 0.1 the 0.3-second wait lasts
                // about 3 real seconds.
                Time.timeScale = 0.1f;
                yield return new WaitForSeconds(0.3f);
                Time.timeScale = 1;
                ((SoundCombo) GetComponent(typeof(SoundCombo))).enabled = true;
                particula1.SetActive(true);
                particula2.SetActive(true);
                yield return new WaitForSeconds(15);
                ((SoundCombo) GetComponent(typeof(SoundCombo))).enabled = false;
                ((Shake) GameObject.Find("CameraOrto").GetComponent(typeof(Shake))).enabled = false;
                ((sairFase) GameObject.Find("SairFase").GetComponent(typeof(sairFase))).enabled = true;
                // Replaces the character at index myNumber with "1"; for example, "0000" with
                // myNumber 2 becomes "0010". myNumber must be below the string's length or Remove
                // throws.
                CharacterStats.bossPassword = CharacterStats.bossPassword.Remove(myNumber, 1);
                CharacterStats.bossPassword = CharacterStats.bossPassword.Insert(myNumber, "1");
                // Destroying the object also ends every coroutine it runs, including this loop.
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }

    public virtual IEnumerator Start()
    {
        originalPos = transform.position;
        destinedPos = originalPos;
        myTransform = transform;
        StartCoroutine(GodzillaSounds());
        StartCoroutine(CheckForHead());
        while (this.enabled)
        {
            // The target is rebuilt from originalPos each tick, so the boss drifts home once the
            // player is back above playerYLimit.
            yield return new WaitForSeconds(0.4f);
            this.destinedPos = this.originalPos;
            if (GameObject.FindWithTag("Player") != null)
            {
                player = GameObject.FindWithTag("Player");
                if (player.transform.position.y < playerYLimit)
                {
                    this.destinedPos = this.originalPos + (Vector3) new Vector2(4, 0);
                }
            }
        }
    }

    public virtual IEnumerator GodzillaSounds()
    {
        while (this.enabled)
        {
            // Integer Range excludes its maximum, so waits are 5 to 8 whole seconds, and the pitch
            // falls between 0.7 and about 1.03.
            randomNum = UnityEngine.Random.Range(5, 9);
            yield return new WaitForSeconds(randomNum);
            this.audio.pitch = 0.7f + UnityEngine.Random.value / 3;
            this.audio.Play();
        }
    }

    public virtual void Update()
    {
        // Covers Time.deltaTime/2 of the remaining distance each frame, about 0.83% at 60 fps, so
        // it eases in without ever exactly arriving.
        this.myTransform.position = Vector3.Lerp(this.myTransform.position, this.destinedPos, Time.deltaTime / 2);
    }

    public virtual GameObject[] DestroyGameObjectsWithLayer(int layer)
    {
        // FindObjectsOfType returns only active objects, so inactive ones on the layer survive;
        // each match gets an explosion and is destroyed at the end of the frame.
        GameObject[] allObjects = (GameObject[]) UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
        List<GameObject> resultLista = new List<GameObject>();
        for (var i = 0; i < allObjects.Length; i++)
        {
            if (allObjects[i].layer == layer)
            {
                GameObject.Instantiate(explosao, allObjects[i].transform.position, Quaternion.Euler(Vector3.zero));
                UnityEngine.Object.Destroy(allObjects[i]);
            }
        }
        if (resultLista.Count == 0)
        {
            return null;
        }
        return null;
    }
}
