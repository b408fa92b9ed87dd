/*
 * Moves its object by a constant velocity each frame, in world or local space.
 */
using UnityEngine;

[System.Serializable]
public class Move : MonoBehaviour
{
  public Vector3 movement;
  public bool localMove;
  public bool saveMenuBackground;
  
  public void Update ()
  {
    // Frozen while timeScale is 0.1 or below. The menu background uses Time.deltaTime and
    // everything else uses PlayerController.myDeltaTime.
    if (! (Time.timeScale > 0.1f)) {
      return;
    }
    if (this.saveMenuBackground) {
      this.transform.position += this.movement * Time.deltaTime;
    } else {
      if (this.localMove) {
        this.transform.localPosition += this.movement * PlayerController.myDeltaTime;
      } else {
        this.transform.position += this.movement * PlayerController.myDeltaTime;
      }
    }
  }
}
