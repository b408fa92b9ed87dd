/*
 * Moves an object at a constant x speed while a coroutine steps its y speed up and down, giving a
 * rough wave path.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MovimentoSeno : MonoBehaviour
{
  public float velocidadeX;
  public float tempo;
  public float velocidadeY;
  [HideInInspector]
  public Transform myTransform;
  
  public IEnumerator Start ()
  {
    // Set before the first yield, so Update already has the cached transform.
    this.myTransform = this.transform;
    for(;;) {
      yield return new WaitForSeconds(this.tempo);
      this.velocidadeY /= 2;
      yield return new WaitForSeconds(this.tempo / 2);
      this.velocidadeY /= 2;
      yield return new WaitForSeconds(this.tempo / 3);
      this.velocidadeY /= 2;
      yield return new WaitForSeconds(this.tempo / 4);
      // In each loop the speed halves three times, flips sign and doubles three times, for example
      // 8, 4, 2, 1, -1, -2, -4, -8. Each loop lasts about 3.17 × tempo.
      this.velocidadeY =  - this.velocidadeY;
      yield return new WaitForSeconds(this.tempo / 4);
      this.velocidadeY *= 2;
      yield return new WaitForSeconds(this.tempo / 3);
      this.velocidadeY *= 2;
      yield return new WaitForSeconds(this.tempo / 2);
      this.velocidadeY *= 2;
    }
  }
  
  public void Update ()
  {
    Vector3 positionX = this.myTransform.position;
    positionX.x = this.myTransform.position.x + this.velocidadeX * Time.deltaTime;
    this.myTransform.position = positionX;
    Vector3 positionY = this.myTransform.position;
    positionY.y = this.myTransform.position.y + this.velocidadeY * Time.deltaTime;
    this.myTransform.position = positionY;
  }
}
