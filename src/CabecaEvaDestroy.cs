/*
 * Runs the boss's damage and defeat behaviour from two placements of this component. With
 * cabecaTurnOff set, Start retints sprites and adds 40 life when CharacterStats.umHomem is
 * nonzero. Disabling that component then enables the CabecaEvaDestroy on its parent. Without
 * cabecaTurnOff, Start runs as a coroutine. It clears MetalBlade objects and layers 15 to 17,
 * plays a slow-motion finish and waits until the player stands on the ground. It then locks the
 * player's controls and, eight seconds later, enables SairFase and destroys its own object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CabecaEvaDestroy : MonoBehaviour
{
    [HideInInspector]
    public GameObject player;
    [HideInInspector]
    public bool robo;
    /// <summary>
    /// Shared loop counter: both Start and OnDisable overwrite it, so it holds no state between
    /// calls.
    /// </summary>
    [HideInInspector]
    public int i;
    /// <summary>
    /// Sprites that take the same tint as this one, and that get a FlashRenderer and
    /// defaultMaterial when this component is disabled.
    /// </summary>
    public GameObject[] objetosPiscar;
    public GameObject explosao;
    public GameObject explosoesParticle;
    public bool cabecaTurnOff;
    public Material defaultMaterial;

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so the yields below spread the defeat
    /// sequence over many frames.
    /// </summary>
    public virtual IEnumerator Start()
    {
        if (cabecaTurnOff && CharacterStats.umHomem != 0)
        {
            transform.parent.animation["EVA Walking"].speed = 1.3f;
            {
                // Keeping red and setting blue to 0 and green to 0.5 turns a white sprite (1,1,1)
                // into orange (1,0.5,0).
                var color = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).renderer.material.color;
                color.b = 0;
                ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).renderer.material.color = color;
            }
            {
                var color = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).renderer.material.color;
                color.g = 0.5f;
                ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).renderer.material.color = color;
            }
            ((EnemyHit)GetComponent(typeof(EnemyHit))).life = ((EnemyHit)GetComponent(typeof(EnemyHit))).life + 40;
            i = 0;
            while (i < objetosPiscar.Length)
            {
                {
                    var color = ((SpriteRenderer)objetosPiscar[i].GetComponent(typeof(SpriteRenderer))).renderer.material.color;
                    color.b = 0;
                    ((SpriteRenderer)objetosPiscar[i].GetComponent(typeof(SpriteRenderer))).renderer.material.color = color;
                }
                {
                    var color = ((SpriteRenderer)objetosPiscar[i].GetComponent(typeof(SpriteRenderer))).renderer.material.color;
                    color.g = 0.5f;
                    ((SpriteRenderer)objetosPiscar[i].GetComponent(typeof(SpriteRenderer))).renderer.material.color = color;
                }
                ++i;
            }
        }
        if (!(cabecaTurnOff))
        {
            // Destroy only takes effect after the current frame, so Find keeps returning the same
            // object until the coroutine yields a frame. Each loop pass therefore removes one
            // MetalBlade.
            while (GameObject.Find("MetalBlade") != null)
            {
                Destroy(GameObject.Find("MetalBlade"));
                yield return null;
            }
            // Objects on these layers are removed, except those named Corpo or Cabeca.
            DestroyGameObjectsWithLayer(15);
            DestroyGameObjectsWithLayer(16);
            DestroyGameObjectsWithLayer(17);
            ((SoundCombo)GetComponent(typeof(SoundCombo))).enabled = true;
            ((Move)GetComponent(typeof(Move))).enabled = true;
            explosoesParticle.SetActive(true);
            animation.Stop();
            GameObject.Find("BossMusic").audio.Stop();
            // WaitForSeconds counts scaled time, so 0.3 seconds at a time scale of 0.1 lasts about
            // 3 real seconds before normal speed returns.
            Time.timeScale = 0.1f;
            yield return new WaitForSeconds(0.3f);
            Time.timeScale = 1;
            GameObject.Find("BossBar").SetActive(false);
            // Polls every 0.2 seconds until a Player-tagged object is found that meets every
            // check: it is on layer 9, is not moving vertically and has health above zero. The
            // vertical check reads RoboMontariaController's deltaY when the player object is named
            // RoboMontaria, and PlayerController's deltaY otherwise.
            while (true)
            {
                yield return new WaitForSeconds(0.2f);
                if (GameObject.FindWithTag("Player") != null)
                {
                    player = GameObject.FindWithTag("Player");
                    if (player.name == "RoboMontaria")
                        robo = true;
                    else
                        robo = false;
                    if (player.layer == 9)
                        if (robo || ((PlayerController)player.GetComponent(typeof(PlayerController))).deltaY == 0)
                            if (!(robo) || ((RoboMontariaController)player.GetComponent(typeof(RoboMontariaController))).deltaY == 0)
                                if (!(((killPlayer)player.GetComponent(typeof(killPlayer))).health <= 0))
                                {
                                    // Sets the static flags as well as disabling the components,
                                    // so the game stays frozen for the remaining 8 seconds.
                                    PlayerController.stop = true;
                                    ((PlayerController)player.GetComponent(typeof(PlayerController))).enabled = false;
                                    ((PlayerController)player.GetComponent(typeof(PlayerController))).deltaX = 0;
                                    if (!(robo))
                                    {
                                        ((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;
                                        ((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).enabled = false;
                                    }
                                    AimControl.canShoot = false;
                                    ((AimControl)player.GetComponent(typeof(AimControl))).enabled = false;
                                    break;
                                }
                }
            }
            yield return new WaitForSeconds(8);
            ((sairFase)GameObject.Find("SairFase").GetComponent(typeof(sairFase))).enabled = true;
            Destroy(gameObject);
        }
    }

    public virtual void OnDisable()
    {
        // Only the component with cabecaTurnOff reacts. Enabling the parent's component for the
        // first time makes Unity call that component's Start.
        if (cabecaTurnOff)
        {
            ((CabecaEvaDestroy)transform.parent.gameObject.GetComponent(typeof(CabecaEvaDestroy))).enabled = true;
            explosao.SetActive(true);
            for (i = 0; i < objetosPiscar.Length; ++i)
            {
                ((FlashRenderer)objetosPiscar[i].GetComponent(typeof(FlashRenderer))).enabled = true;
                ((SpriteRenderer)objetosPiscar[i].GetComponent(typeof(SpriteRenderer))).material = defaultMaterial;
                // The material reset above drops any earlier tint, so the same orange is applied
                // again here.
                if (CharacterStats.umHomem != 0)
                {
                    {
                        var color = ((SpriteRenderer)objetosPiscar[i].GetComponent(typeof(SpriteRenderer))).renderer.material.color;
                        color.b = 0;
                        ((SpriteRenderer)objetosPiscar[i].GetComponent(typeof(SpriteRenderer))).renderer.material.color = color;
                    }
                    {
                        var color = ((SpriteRenderer)objetosPiscar[i].GetComponent(typeof(SpriteRenderer))).renderer.material.color;
                        color.g = 0.5f;
                        ((SpriteRenderer)objetosPiscar[i].GetComponent(typeof(SpriteRenderer))).renderer.material.color = color;
                    }
                }
            }
        }
    }

    public virtual GameObject[] DestroyGameObjectsWithLayer(int layer)
    {
        // Scans every active object in the scene, so each call costs time in proportion to the
        // object count.
        var allGameObjects = ((GameObject[])(GameObject.FindObjectsOfType(typeof(GameObject))));
        var gos = new List<GameObject>();
        for (int i = 0; i < allGameObjects.Length; i++)
            if (allGameObjects[i].layer == layer)
                if (!(allGameObjects[i].name == "Corpo"))
                    if (!(allGameObjects[i].name == "Cabeca"))
                        Destroy(allGameObjects[i]);
        return (gos.Count > 0) ? gos.ToArray() : null;
    }
}
