/*
 * Ends a stage when the Player enters this trigger. With chamarAposColisao set, it only moves the
 * FimDaFase object to distanciaSpawnFim ahead of the player on x. Otherwise it activates bordasFim
 * and loads nextLevel two seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TransisaoFaseMoto : MonoBehaviour
{
    public string nextLevel;
	public GameObject bordasFim;
 	public bool chamarAposColisao;
	public float distanciaSpawnFim;
	
    #region Metods

    public virtual IEnumerator OnTriggerEnter(Collider hit) 
    {
		if(hit.gameObject.tag == "Player" && chamarAposColisao)
        {
			GameObject.Find("FimDaFase").transform.position = new Vector3(hit.gameObject.transform.position.x + distanciaSpawnFim, GameObject.Find("FimDaFase").transform.position.y, GameObject.Find("FimDaFase").transform.position.z);
			yield break;
        }
        
		if (hit.gameObject.tag == "Player")
        {
			bordasFim.SetActive(true);
			yield return new WaitForSeconds(2);
            Application.LoadLevel(nextLevel);
        }
	}
	#endregion
}
