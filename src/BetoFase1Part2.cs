/*
 * Runs a cutscene in which the player is frozen in place while the animation plays. The animation
 * swaps Beto's and the spider's sprite materials and texture offsets. Finally RestorePlayers
 * replaces the cutscene with the playable Beto object and gives control back. Start blocks
 * shooting, movement and character changes, and RestorePlayers is what lifts those blocks.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BetoFase1Part2 : MonoBehaviour
{
    public GameObject player;
    public GameObject betoPlayer;
    public GameObject betoSprite;
    public GameObject didiDeitado;
    public GameObject afonsoDeitado;
    public GameObject raioDeLuz1;
    public GameObject raioDeLuz2;
    public GameObject aranha;
    /// <summary>
    /// Loop flag for BetoCharge; BetoNormal clears it to end the loop.
    /// </summary>
    public bool charging;
    public Material chargeTex;
    public Material fireTex;
    public Material normalTex;

    /// <summary>
    /// Moves the player to this object's spot with z forced to 0. The cutscene stays; RestorePlayers
    /// removes it at its end.
    /// </summary>
    public virtual void OnEnable()
    {
        player.transform.position = transform.position;
        Vector3 playerPosition = player.transform.position;
        playerPosition.z = 0;
        player.transform.position = playerPosition;
    }

    public virtual IEnumerator Start()
    {
        AimControl.canShoot = false;
        PlayerController.stop = true;
        ((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = true;
        yield return new WaitForSeconds(0.5f);
        // The half-second wait comes before the legacy Animation component plays its default clip.
        animation.Play();
    }

    /// <summary>
    /// Alternates two charge frames every 0.07 s and plays the sound once per 0.14 s cycle, about
    /// seven times a second. The flag is only checked at the top of each cycle, so after BetoNormal
    /// the current cycle finishes before the normal frame is restored.
    /// </summary>
    public virtual IEnumerator BetoCharge()
    {
        charging = true;
        while (charging)
        {
            betoSprite.renderer.material = chargeTex;
            betoSprite.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.75f));
            yield return new WaitForSeconds(0.07f);
            betoSprite.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.25f, 0.75f));
            yield return new WaitForSeconds(0.07f);
            audio.Play();
        }
        betoSprite.renderer.material = normalTex;
        betoSprite.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.75f));
    }

    public virtual void BetoJetPack()
    {
        betoSprite.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.25f));
    }

    public virtual void BetoChao()
    {
        betoSprite.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.75f));
    }

    public virtual void BetoFire()
    {
        betoSprite.renderer.material = fireTex;
        betoSprite.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.75f));
    }

    public virtual void BetoNormal()
    {
        // Ending the charge loop here is why BetoCharge's tail sets the same material and offset
        // again.
        charging = false;
        betoSprite.renderer.material = normalTex;
        betoSprite.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.75f));
    }

    public virtual void AranhaPulo()
    {
        aranha.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.75f, 0));
    }

    public virtual void AranhaNormal()
    {
        aranha.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
    }

    /// <summary>
    /// Runs in about 2.1 s in all: 0.4 s before the light beams, 1.3 s before the swap and 0.4 s of
    /// muted audio.
    /// </summary>
    public virtual IEnumerator RestorePlayers()
    {
        yield return new WaitForSeconds(0.4f);
        raioDeLuz1.SetActive(true);
        raioDeLuz1.transform.position = didiDeitado.transform.position;
        // Unparenting keeps the beams alive when this object and its children are destroyed.
        raioDeLuz1.transform.parent = null;
        raioDeLuz2.SetActive(true);
        raioDeLuz2.transform.position = afonsoDeitado.transform.position;
        raioDeLuz2.transform.parent = null;
        Destroy(didiDeitado);
        Destroy(afonsoDeitado);
        yield return new WaitForSeconds(1.3f);
        // Controls are re-enabled only after the old player is deactivated, so input passes
        // straight to betoPlayer.
        player.SetActive(false);
        AimControl.canShoot = true;
        PlayerController.stop = false;
        ((ChangeCharacter)player.GetComponent(typeof(ChangeCharacter))).cantChange = false;
        betoPlayer.SetActive(true);
        // Muted for 0.4 s, so betoPlayer's audio makes no sound as it appears.
        betoPlayer.audio.volume = 0;
        // Placed 0.3 units below the cutscene sprite with z flattened to 0, then the sprite is
        // hidden so only the playable Beto is seen.
        betoPlayer.transform.position = betoSprite.transform.position + (Vector3)new Vector2(0, -0.3f);
        Vector3 betoPosition = betoPlayer.transform.position;
        betoPosition.z = 0;
        betoPlayer.transform.position = betoPosition;
        betoSprite.renderer.enabled = false;
        yield return new WaitForSeconds(0.4f);
        betoPlayer.audio.volume = 1;
        Destroy(gameObject);
    }
}
