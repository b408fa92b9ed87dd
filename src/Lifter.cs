/*
 * Shows the first child's renderer on enable and mirrors the parent's x scale so it faces the
 * Player-tagged object. DropBomb spawns the bomb at that child, pushes it downward and hides the
 * child until the next enable.
 */
using UnityEngine;

[System.Serializable]
public class Lifter : MonoBehaviour
{
    public Transform player;
    public GameObject bomb;
    public GameObject bombAtual;

    public virtual void OnEnable()
    {
        transform.GetChild(0).renderer.enabled = true;

        if (GameObject.FindWithTag("Player") != null)
            player = GameObject.FindWithTag("Player").transform;
        Vector3 scale = transform.parent.localScale;
        // Scale resets to 1 first and flips to -1 only when the player is strictly right, e.g.
        // player x 5 against this x 3.
        scale.x = 1;
        transform.parent.localScale = scale;
        if (player != null && !(player.position.x <= transform.position.x))
        {
            scale = transform.parent.localScale;
            scale.x = -1;
            transform.parent.localScale = scale;
        }
    }

    public virtual void DropBomb()
    {
        bombAtual = (GameObject)Instantiate(bomb, transform.GetChild(0).transform.position, Quaternion.Euler(Vector3.zero));
        bombAtual.rigidbody.AddForce(new Vector3(0, -200, 0));

        transform.GetChild(0).renderer.enabled = false;
    }
}
