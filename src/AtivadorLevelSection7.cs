/*
 * When a collider on layer 9 enters this trigger, the next section is activated and the old one
 * destroyed.
 */
using UnityEngine;

[System.Serializable]
public class AtivadorLevelSection7 : MonoBehaviour
{

    public GameObject proximaSessao;
    public GameObject antigaSessao;

    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.layer == 9)
        {
            Debug.Log ("check!");
            proximaSessao.SetActive (true);
            Destroy (antigaSessao);
        }
    }
}
