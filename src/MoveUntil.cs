/*
 * Slides an object by movement until its local position passes a destination, given as an offset
 * from where it started, then stops it there. Start turns the offset's signs into per-axis flags
 * and makes the destination absolute. Update moves the object, and once a flagged axis overshoots
 * it disables this component and clamps that axis. It can also destroy the object or stop its
 * Shake. With onlyAfterRenderer set, nothing moves until OnBecameVisible first fires.
 */
using UnityEngine;

[System.Serializable]
public class MoveUntil : MonoBehaviour
{
  public bool onlyAfterRenderer;
  public bool shakeCombo;
  public bool destruir;
  public Vector3 movement;
  public Vector3 destination;
  [HideInInspector]
  public bool direita;
  [HideInInspector]
  public bool esquerda;
  [HideInInspector]
  public bool cima;
  [HideInInspector]
  public bool baixo;
  public bool teleport;
  [HideInInspector]
  public Vector3 origin;
  
  public void Start ()
  {
    this.origin = this.transform.position;
    // A zero component sets no flag, so that axis is never checked. For example, a start of (2, 0)
    // with destination (3, 0) sets only direita and a target x of 5.
    if (!(this.destination.x <= 0)) {
      this.direita = true;
    }
    if (!(this.destination.x >= 0)) {
      this.esquerda = true;
    }
    if (!(this.destination.y <= 0)) {
      this.cima = true;
    }
    if (!(this.destination.y >= 0)) {
      this.baixo = true;
    }
    this.destination += this.transform.localPosition;
  }
  
  public void OnBecameVisible ()
  {
    // Shake starts only if the object was still waiting for its first visibility.
    if (this.shakeCombo && this.onlyAfterRenderer) {
      (this.GetComponent("Shake") as Shake).enabled = true;
    }
    this.onlyAfterRenderer = false;
  }
  
  public void Update ()
  {
    // Stops whenever time is scaled at all, not only when paused.
    if (Time.timeScale != 1) {
      return;
    }
    if (!this.onlyAfterRenderer) {
      this.transform.position += this.movement * PlayerController.myDeltaTime;
      if (this.cima) {
        // Disabling the component ends further Updates. The clamp below still runs this frame,
        // putting y exactly on the target even after an overshoot.
        if (!(this.transform.localPosition.y <= this.destination.y)) {
          (this.GetComponent("MoveUntil") as MoveUntil).enabled = false;
          if (this.destruir) {
            Destroy(this.gameObject);
          }
          if (this.shakeCombo) {
            (this.GetComponent("Shake") as Shake).enabled = false;
          }
          Vector3 position = this.transform.localPosition;
          position.y = this.destination.y;
          this.transform.localPosition = position;
        }
      }
      if (this.baixo) {
        if (!(this.transform.localPosition.y >= this.destination.y)) {
          (this.GetComponent("MoveUntil") as MoveUntil).enabled = false;
          if (this.destruir) {
            Destroy(this.gameObject);
          }
          if (this.shakeCombo) {
            (this.GetComponent("Shake") as Shake).enabled = false;
          }
          Vector3 position = this.transform.localPosition;
          position.y = this.destination.y;
          this.transform.localPosition = position;
        }
      }
      if (this.esquerda) {
        if (!(this.transform.localPosition.x >= this.destination.x)) {
          (this.GetComponent("MoveUntil") as MoveUntil).enabled = false;
          if (this.destruir) {
            Destroy(this.gameObject);
          }
          if (this.shakeCombo) {
            (this.GetComponent("Shake") as Shake).enabled = false;
          }
          Vector3 position = this.transform.localPosition;
          position.x = this.destination.x;
          this.transform.localPosition = position;
        }
      }
      if (this.direita) {
        if (!(this.transform.localPosition.x <= this.destination.x)) {
          (this.GetComponent("MoveUntil") as MoveUntil).enabled = false;
          if (this.destruir) {
            Destroy(this.gameObject);
          }
          if (this.shakeCombo) {
            (this.GetComponent("Shake") as Shake).enabled = false;
          }
          Vector3 position = this.transform.localPosition;
          position.x = this.destination.x;
          this.transform.localPosition = position;
        }
      }
    }
  }
}
