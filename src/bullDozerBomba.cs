/*
 * Lobs a bomb. At start it moves to z -4, picks a target x and pushes upward. Each frame it slides
 * x toward the target at a fixed speed that covers the distance in 1.8 s.
 */
using UnityEngine;
[System.Serializable]
public class bullDozerBomba : MonoBehaviour
{   
    [HideInInspector]
    public float speed;
    [HideInInspector]
    public float destinoX;
    public virtual void  Start (){ 
        Vector3 posicao = transform.position;
        posicao.z = -4;
        transform.position = posicao;        
        destinoX = transform.position.x - 5;
        if(GameObject.FindWithTag("Player") != null)
            destinoX = GameObject.FindWithTag("Player").transform.position.x + 2 - Random.Range(0,5);
        rigidbody.AddForce(new Vector3(0,300,0));                
        // For example, a start at x 10 with a target of 4.4 gives a speed of 6 / 1.8, about 3.33
        // units per second.
        speed = Mathf.Abs(transform.position.x - destinoX)/1.8f; 
    }
    public virtual void  Update (){
        float novoX = Mathf.MoveTowards(transform.position.x, destinoX, speed * Time.deltaTime);
        Vector3 posicao = transform.position;
        posicao.x = novoX;
        transform.position = posicao;
    }
}
