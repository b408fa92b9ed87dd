/*
 * Moves the object each frame by deltaY units per second: vertically when father is set, otherwise
 * along x. A father also casts a ray along its direction of travel against collisionMask. When the
 * hit is under one unit away and is not named Bloqueio, it spawns the thunderBall prefab at its
 * own position with no rotation and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class ThunderBall : MonoBehaviour
{
    public float deltaY;
    [HideInInspector] public Ray ray;
    [HideInInspector] public RaycastHit hit;
    public bool father;
    public LayerMask collisionMask;
    public GameObject thunderBall;
    // Use this for initialization
    public virtual void Start () 
	{
	}
	
	// Update is called once per frame
    public virtual void Update()
    {
        if (father)
        {
            Vector3 position = transform.position;
            position.y += deltaY * Time.deltaTime;
            transform.position = position;

            ray = new Ray(transform.position, new Vector2(0, this.deltaY));
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, collisionMask))
            {
                if (hit.distance < 1 && hit.transform.gameObject.name != "Bloqueio")
                {
                    Instantiate(thunderBall, transform.position, Quaternion.Euler(Vector3.zero));
                    Destroy(gameObject);
                }
            }
        }
        else
        {
            Vector3 position = transform.position;
            position.x += deltaY * Time.deltaTime;
            transform.position = position;
        }
    }
}
