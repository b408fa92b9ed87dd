/*
 * Mirrors a bike horizontally, with a short animation, three seconds after it starts. Start sets
 * flip, and Update turns that into one Flip coroutine. Flip swaps the active child objects and
 * negates the x scale of both this object and cameraDestiny. It also flags itself and
 * MotoController as flipping for the duration. While cameraChange is on, Update eases the camera
 * target's local x toward sinal.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MotoFlip : MonoBehaviour
{
  public GameObject moto1;
  public GameObject moto2;
  public GameObject moto3;
  public Transform cameraDestiny;
  [HideInInspector]
  public bool cameraChange;
  [HideInInspector]
  public float sinal;
  [HideInInspector]
  public bool flip;
  [HideInInspector]
  public bool flipping;
  [HideInInspector]
  public float destinoCamera;
  
  public IEnumerator Start ()
  {
    this.sinal = 11;
    yield return new WaitForSeconds(3);
    this.flip = true;
  }
  
  public void Update ()
  {
    if (this.cameraChange) {
      Vector3 cameraPosition = this.cameraDestiny.localPosition;
      // Lerp with a factor of 7 × deltaTime closes that share of the gap each frame, about 12% of
      // the remaining distance at 60 fps.
      cameraPosition.x = Mathf.Lerp(this.cameraDestiny.localPosition.x, this.sinal, 7 * Time.deltaTime);
      this.cameraDestiny.localPosition = cameraPosition;
    }
    if (this.flip) {
      StartCoroutine(Flip());
    }
  }
  
  public IEnumerator Flip ()
  {
    // Cleared first so that Update, which runs every frame, starts this coroutine only once per
    // request.
    this.flip = false;
    if (this.flipping) {
      yield return new WaitForSeconds(0.3f);
    }
    if (this.transform.localScale.x == 1) {
      this.sinal = -1;
    }
    this.flipping = true;
    (this.GetComponent("MotoController") as MotoController).flipping = true;
    this.cameraChange = true;
    yield return new WaitForSeconds(0.5f);
    this.moto1.SetActive(false);
    this.moto2.SetActive(false);
    this.moto3.SetActive(true);
    yield return new WaitForSeconds(0.15f);
    Vector3 scale = this.transform.localScale;
    scale.x = - this.transform.localScale.x;
    this.transform.localScale = scale;
    Vector3 cameraScale = this.cameraDestiny.transform.localScale;
    cameraScale.x = - this.cameraDestiny.transform.localScale.x;
    this.cameraDestiny.transform.localScale = cameraScale;
    if (this.transform.localScale.x == 1) {
      this.sinal = 11;
    }
    yield return new WaitForSeconds(0.15f);
    this.moto3.SetActive(false);
    this.moto1.SetActive(true);
    yield return new WaitForSeconds(0.5f);
    this.cameraChange = false;
    this.flipping = false;
    (this.GetComponent("MotoController") as MotoController).flipping = false;
  }
}
