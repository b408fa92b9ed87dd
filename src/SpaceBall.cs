/*
 * Spawns space balls near the camera or runs one spawned ball's lifetime, depending on the caller
 * flag. A spawner instance loops forever and creates a ball each delay seconds while a Player
 * exists. A ball instance removes itself if it leaves a vertical band around CameraOrto, or else
 * explodes after about seven seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpaceBall : MonoBehaviour
{
    public GameObject explosao;
    public float extraX;
    public float delay;
    public GameObject ball;
    /// <summary>
    /// True makes this instance the spawner loop; false makes it the ball-lifetime branch.
    /// </summary>
    public bool caller;
    public bool IgnorarDistanciaCamera;
    [HideInInspector]
    public GameObject spaceBallAtual;
    [HideInInspector]
    public GameObject explosaoAtual;
    [HideInInspector]
    public int i = 0;

    public void OnEnable()
    {
        StartCoroutine(Caller());
    }

    public IEnumerator Caller()
    {
        if(caller == true)
        {
            while(true)
            {
                yield return new WaitForSeconds(delay);
                if(GameObject.FindWithTag("Player") != null)
                {
                    Debug.Log("instance");
				    // Spawns only when the player is within 2.5 units of the camera horizontally,
				    // unless IgnorarDistanciaCamera is set.
				    if( Mathf.Abs( GameObject.FindWithTag("Player").transform.position.x - GameObject.Find("CameraOrto").transform.position.x ) < 2.5f || IgnorarDistanciaCamera)
				    {
					    if( PlayerController.gravidade > 0)
					    {
					 	    spaceBallAtual = (GameObject)Instantiate(ball, GameObject.Find("CameraOrto").transform.position + new Vector3( extraX , 0 , -1), Quaternion.Euler(Vector3.zero) );
					 	    spaceBallAtual.transform.position = new Vector3(spaceBallAtual.transform.position.x, GameObject.FindWithTag("Player").transform.position.y, spaceBallAtual.transform.position.z);
					    }
					    else
					    {
					 	    // With gravidade zero or negative, the ball appears two units below
					 	    // the player's height instead of level with it.
					 	    spaceBallAtual = (GameObject)Instantiate(ball, GameObject.Find("CameraOrto").transform.position + new Vector3( extraX , -2 , -1), Quaternion.Euler(Vector3.zero) );
					 	    spaceBallAtual.transform.position = new Vector3(spaceBallAtual.transform.position.x, GameObject.FindWithTag("Player").transform.position.y -2, spaceBallAtual.transform.position.z);
					    }

				 	    // Forces z to -4, overriding the -1 offset used at instantiation.
				 	    spaceBallAtual.transform.position = new Vector3(spaceBallAtual.transform.position.x, spaceBallAtual.transform.position.y, -4);
				 	    // Sends the ball back toward the camera. For example, extraX = 5 gives
				 	    // -2.8, which moves it left. Mathf.Sign returns 1 for zero, so extraX = 0
				 	    // also gives -2.8.
				 	    spaceBallAtual.GetComponent<MovimentoSeno>().velocidadeX = Mathf.Sign(extraX) * (-2.8f);
				    }
                }
            }
        }
        else
        {
            if(transform.position.y > GameObject.Find("CameraOrto").transform.position.y + 7)
                Destroy(this.gameObject);
        
            while( i < 14)
            {
                // Keeps the ball only within six units of the camera's height; Destroy takes
                // effect after the current frame.
                if(transform.position.y > GameObject.Find("CameraOrto").transform.position.y + 6 || transform.position.y < GameObject.Find("CameraOrto").transform.position.y - 6)
                    Destroy(this.gameObject);
                yield return new WaitForSeconds(0.5f);
                i++;
            }
            // The explosion is spawned with its EfeitoSonoro component switched off before this
            // ball is removed.
            explosaoAtual = (GameObject)Instantiate(explosao, transform.position, Quaternion.Euler(Vector3.zero) );
            explosaoAtual.GetComponent<EfeitoSonoro>().enabled = false;
            Destroy(this.gameObject);
        }
    }
}
