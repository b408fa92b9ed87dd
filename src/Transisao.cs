/*
 * Scrolls the camera from one level section to the next when an object on layer 9 enters this
 * trigger. OnTriggerEnter takes control from that player, picks the target camera position and
 * activates the next section. Update then moves camera and player toward the target each frame.
 * Stop hands control back, restores the camera's follow script and hides or destroys the section
 * left behind. The player, the cima/baixo flags and proximaSessao are shared between these calls,
 * and the trigger's own collider stays off from entry until Stop.
 */
using UnityEngine;

[System.Serializable]
public class Transisao : MonoBehaviour
{

    public GameObject transisaoOposta;
    public bool esquerda;
    public bool direita;
    public bool vertical;
    [HideInInspector] public int i;
    [HideInInspector] public bool cima;
    [HideInInspector] public bool baixo;
    public GameObject[] objetosParaDestruir;
    public bool robot;
    public bool escada;

    public bool move;

    public GameObject cam;
    public float posX;
    public float posY;

    public GameObject player;
    public GameObject proximaSessao;

    public bool destruir;

    public GameObject sessaoCima;
    public GameObject sessaoBaixo;

    public bool moveHorizontal;
    public bool moveVertical;

    #region Metodos

    // Use this for initialization
    public virtual void Start() 
	{
		cam = GameObject.Find("CameraOrto");
	}

    public virtual void Update() 
	{
        if (move)
        {
            // The camera climbs at 16 units per second and the player at 4, so with the 12-unit
            // target set on entry the pan lasts 0.75 s and lifts the player 3 units.
            if (cima)
            {
                Vector3 cameraPosition = cam.transform.position;
                cameraPosition.y += 16 * Time.deltaTime;
                cam.transform.position = cameraPosition;

                Vector3 playerPosition = player.transform.position;
                playerPosition.y += 4 * Time.deltaTime;
                player.transform.position = playerPosition;

                if(cam.GetComponent<Shake>() != null)
                    cam.GetComponent<Shake>().enabled = false;

                // Overshoot in the last frame is clamped so the camera lands exactly on posY
                // before control is returned.
                if (cam.transform.position.y > posY)
                {
                    cameraPosition = cam.transform.position;
                    cameraPosition.y = posY;
                    cam.transform.position = cameraPosition;
                    Stop();
                }
            }

            if (baixo)
            {
                Vector3 cameraPosition = cam.transform.position;
                cameraPosition.y -= 16 * Time.deltaTime;
                cam.transform.position = cameraPosition;

                Vector3 playerPosition = player.transform.position;
                playerPosition.y -= 4 * Time.deltaTime;
                player.transform.position = playerPosition;

                if (cam.GetComponent<Shake>() != null)
                    cam.GetComponent<Shake>().enabled = false;

                if (cam.transform.position.y < posY)
                {
                    cameraPosition = cam.transform.position;
                    cameraPosition.y = posY;
                    cam.transform.position = cameraPosition;
                    Stop();
                }
            }

            // Horizontal pans cover 16 units at 16 units per second, so they take one second and
            // push the player 1.5 units, or 3.5 when riding the robot.
            if (direita)
            {
                Vector3 cameraPosition = cam.transform.position;
                cameraPosition.x += 16 * Time.deltaTime;
                cam.transform.position = cameraPosition;

                Vector3 playerPosition = player.transform.position;
                playerPosition.x += 1.5f * Time.deltaTime;
                player.transform.position = playerPosition;

                if (robot)
                {
                    playerPosition = player.transform.position;
                    playerPosition.x += 2 * Time.deltaTime;
                    player.transform.position = playerPosition;
                }

                if (cam.transform.position.x > posX)
                {
                    cameraPosition = cam.transform.position;
                    cameraPosition.x = posX;
                    cam.transform.position = cameraPosition;
                    Stop();
                }
            }

            if (esquerda)
            {
                Vector3 cameraPosition = cam.transform.position;
                cameraPosition.x -= 16 * Time.deltaTime;
                cam.transform.position = cameraPosition;

                Vector3 playerPosition = player.transform.position;
                playerPosition.x -= 1.5f * Time.deltaTime;
                player.transform.position = playerPosition;

                if (robot)
                {
                    playerPosition = player.transform.position;
                    playerPosition.x -= 2 * Time.deltaTime;
                    player.transform.position = playerPosition;
                }

                if (cam.transform.position.x < posX)
                {
                    cameraPosition = cam.transform.position;
                    cameraPosition.x = posX;
                    cam.transform.position = cameraPosition;
                    Stop();
                }
            }
        }
	}
	
	/// <summary>
	/// Returns control after a pan. It re-enables the camera's follow script with this trigger's
	/// moveHorizontal and moveVertical settings and restores shooting and character changes. A
	/// robot rider gets no movement script back here, and a player who entered on a ladder gets
	/// EscadaMov again instead of PlayerController.
	/// </summary>
	public virtual void Stop()
    {
        cam.GetComponent<NewCameraMovement>().enabled = true;

        cam.GetComponent<NewCameraMovement>().moveHorizontal = moveHorizontal;
        cam.GetComponent<NewCameraMovement>().moveVertical = moveVertical;
        
        move = false;
        PlayerController.stop = false;
        AimControl.canShoot = true;
        player.GetComponent<ChangeCharacter>().cantChange = false;
        player.GetComponent<PlayerController>().deltaY = 0;
        if(!robot)
        {
            if(escada)
                player.GetComponent<EscadaMov>().enabled = true;
            else
                player.GetComponent<PlayerController>().enabled = true;
        }
        player.collider.enabled = true;

        // Horizontal transitions remove this trigger's parent. Vertical ones hide whichever of the
        // two sections was not entered and make sure proximaSessao is active.
        if (!vertical)
        {
            if (destruir)
                Destroy(this.transform.parent.gameObject);
            else
                this.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            if (sessaoBaixo != proximaSessao)
                sessaoBaixo.SetActive(false);
            else
                sessaoCima.SetActive(false);

            proximaSessao.SetActive(true);
            if (destruir)
                Destroy(this.transform.parent.gameObject);
        }
        escada = false;
        // Clearing escada and robot and re-enabling the collider resets the trigger for a later
        // crossing, if its object still exists.
        collider.enabled = true;
        robot = false;
    }

	public virtual void OnTriggerEnter(Collider hit)
	{
        // Layer 9 marks the crossing character. The entering object must also carry
        // PlayerController, ChangeCharacter and EscadaMov, since all three are read below.
        if (hit.gameObject.layer == 9)
        {
            Debug.Log(hit.gameObject);
            for (i = 0; i < objetosParaDestruir.Length; i++)
                Destroy(objetosParaDestruir[i]);

            if (destruir)
            {
                DestroyGameObjectsWithLayer(15);
                DestroyGameObjectsWithLayer(16);
                DestroyGameObjectsWithLayer(17);
            }

            if (vertical)
            {
                baixo = false;
                cima = false;

                // Direction follows where the player enters from: entering above the trigger means
                // moving down into sessaoBaixo, otherwise up into sessaoCima. Horizontal
                // transitions keep the proximaSessao set in the inspector.
                if (hit.gameObject.transform.position.y > this.transform.position.y)
                {
                    baixo = true;
                    proximaSessao = sessaoBaixo;
                }
                else
                {
                    cima = true;
                    proximaSessao = sessaoCima;
                }

            }
            proximaSessao.SetActive(true);
            move = true;
            player = hit.gameObject;
            if (player.name == "RoboMontaria")
                robot = true;
            player.collider.enabled = false;
            player.GetComponent<PlayerController>().enabled = false;
            PlayerController.stop = true;
            player.GetComponent<PlayerController>().deltaY = 0;
            AimControl.canShoot = false;
            player.GetComponent<ChangeCharacter>().cantChange = true;
            cam.GetComponent<NewCameraMovement>().enabled = false;

            // A player on a ladder is remembered so Stop can restore ladder movement instead of
            // normal walking.
            if (player.GetComponent<EscadaMov>().enabled)
            {
                player.GetComponent<EscadaMov>().enabled = false;
                escada = true;
            }

            
            // Targets are measured from the camera's position at entry: 12 units for a vertical
            // pan and 16 for a horizontal one.
            if (cima)
                posY = cam.transform.position.y + 12;

            if (baixo)
                posY = cam.transform.position.y - 12;

            if (direita)
                posX = cam.transform.position.x + 16;

            if (esquerda)
                posX = cam.transform.position.x - 16;

            // Stays disabled until Stop, so the same crossing cannot start a second pan
            // mid-scroll.
            collider.enabled = false;
        }

	}

    /// <summary>
    /// Destroys every found object whose layer matches. FindObjectsOfType returns only active
    /// objects, so inactive ones are kept. The return value is always null.
    /// </summary>
    public virtual GameObject[] DestroyGameObjectsWithLayer(int layer)
    {
        GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));

        for (var i = 0; i < gos.Length; i++)
        {
            if (gos[i].layer == layer)
            {
                Destroy(gos[i]);
            }
        }
        return null;
    }
    #endregion
}
