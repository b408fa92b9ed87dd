/*
 * Switches a sprite object between a fire and a normal material, and advances to the level
 * "IntroLevelFinal - Part 2" after one second, clearing the static character lists and checkpoint
 * counter.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BetoFase1 : MonoBehaviour
{
    public GameObject sprite;
    public Material fireTex;
    public Material normalTex;

    public virtual void Fire()
    {
        sprite.renderer.material = fireTex;
        // Both materials use the same _MainTex offset, so only the material changes.
        sprite.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.25f));
    }

    public virtual void Normal()
    {
        sprite.renderer.material = normalTex;
        sprite.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.25f));
    }

    public virtual IEnumerator ProximaFase()
    {
        yield return new WaitForSeconds(1);
        Application.LoadLevel("IntroLevelFinal - Part 2");
        // Lists are replaced with new empty ones, not cleared.
        ChangeCharacter.characterArray = new System.Collections.Generic.List<GameObject>();
        ChangeCharacter.deadCharacterArray = new System.Collections.Generic.List<GameObject>();
        RealCheckPoint.checkNumber = 0;
    }
}
