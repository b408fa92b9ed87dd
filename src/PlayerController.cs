/*
 * Moves a platform hero each frame by integrating its own speeds, deltaX and deltaY, and testing
 * raycasts against collisionMask rather than using physics forces. Update applies gravity, then
 * fires rays toward the travel direction to land, to stop at ceilings and to ride objects tagged
 * "Moving" by reparenting the transform's parent. It then reads input for ladders (handing control
 * to EscadaMov and disabling itself), wall kicks, per-character air actions, jumps, ducking and
 * slides. Finally it clips horizontal motion with side rays and moves the transform. Coroutines
 * time the slide, wall kick, wall hold and landing-sound lockout, and they share state with Update
 * through instance fields and static flags such as stop, charge and proibirPuloDuplo.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerController : MonoBehaviour
{
    [NonSerialized]
    public static float myDeltaTime = 0.01666666f;

    [HideInInspector]
    public AimControl aimCon;

    [HideInInspector]
    public ChangeCharacter changeCharacter;

    public GameObject poeira;

    public GameObject poeiraParede;

    public GameObject poeiraRasteira;

    /// <summary>
    /// Most recently spawned dust effect from landing, wall contact or slide.
    /// </summary>
    [HideInInspector]
    public GameObject poeiraAtual;

    /// <summary>
    /// Cleared by a wall kick and restored on landing, ladder grab or by WallOut; while false the
    /// hero cannot start another wall kick and its facing is not updated.
    /// </summary>
    [HideInInspector]
    public bool canWall;

    /// <summary>
    /// Set once an air action (the double jump or the air slide) is used, and cleared on landing or
    /// ladder grab, so each action works once per airtime.
    /// </summary>
    [NonSerialized]
    public static bool proibirPuloDuplo;

    [NonSerialized]
    public static bool puloDuplo;

    public bool wallClose;

    public bool wallJumped;

    public GameObject especial;

    [HideInInspector]
    public GameObject especialAtual;

    [HideInInspector]
    public GameObject jetParticle;

    [HideInInspector]
    public bool delay;

    public float speed;

    public float jumpHeight;

    [NonSerialized]
    public static float gravidade;

    [NonSerialized]
    [HideInInspector]
    public static bool puloJetPack;

    [HideInInspector]
    public bool dashing;

    [HideInInspector]
    public float dashSpeed;

    [NonSerialized]
    [HideInInspector]
    public static bool cantDash;

    [NonSerialized]
    public static bool ducking;

    [HideInInspector]
    public float skin;

    [HideInInspector]
    public float deltaY;

    [HideInInspector]
    public float deltaX;

    [HideInInspector]
    public Vector3 finalmovement;

    [NonSerialized]
    [HideInInspector]
    public static bool stop;

    /// <summary>
    /// Collider size cached in Start; its z component is used as the hero's width in every ray
    /// offset.
    /// </summary>
    [HideInInspector]
    public Vector3 s;

    /// <summary>
    /// Collider size before any duck or slide resize; duck and slide restore it, and a zero value
    /// tells OnEnable that Start has not run yet.
    /// </summary>
    [HideInInspector]
    public Vector3 originalS;

    [HideInInspector]
    public BoxCollider col;

    public LayerMask collisionMask;

    public LayerMask specialMask;

    [HideInInspector]
    public Ray ray;

    [HideInInspector]
    public RaycastHit hit;

    [HideInInspector]
    public RaycastHit hit2;

    [HideInInspector]
    public float altura;

    [HideInInspector]
    public Transform myTransform;

    [HideInInspector]
    public float f;

    [NonSerialized]
    [HideInInspector]
    public static float f2;

    [HideInInspector]
    public float f3;

    public GameObject rotacaoDaArma;

    public GameObject arma;

    [HideInInspector]
    public bool afonso;

    [HideInInspector]
    public bool didi;

    [NonSerialized]
    [HideInInspector]
    public static float charge;

    [HideInInspector]
    public bool beto;

    public AudioClip betoJet;

    public AudioClip wallClimb;

    public AudioClip dash;

    public AudioClip jump;

    public AudioClip fall;

    [HideInInspector]
    public bool sidePower;

    [NonSerialized]
    [HideInInspector]
    public static bool inMovingPlatform;

    [HideInInspector]
    public bool audioDelay;

    [NonSerialized]
    public static bool especialMov;

    [NonSerialized]
    public static bool especialMovEsquerda;

    [NonSerialized]
    public static bool especialMovDireita;

    [NonSerialized]
    public static bool especialJump;

    /// <summary>
    /// Update disables this component when a ladder is taken, so this runs again each time the
    /// component is turned back on.
    /// </summary>
    public virtual void OnEnable()
    {
        dashing = false;
        audioDelay = false;
        cantDash = false;
        dashSpeed = 9f;
        if (jetParticle != null) jetParticle.particleSystem.Clear();
        canWall = true;
        // col is still null on the first enable because Start has not run yet.
        if (col != null) col.center = new Vector3(col.center.x, 0f, col.center.z);
        if (originalS != Vector3.zero) col.size = originalS;
    }

    public virtual void OnDisable()
    {
        // Silences the jetpack loop so it does not keep playing while the controller is off.
        if (afonso) especial.audio.volume = 0f;
    }

    public virtual void Start()
    {
        // Matches the frame rate to myDeltaTime.
        Application.targetFrameRate = 60;
        stop = false;
        skin = 0.01f;
        myTransform = transform;
        // The sign of the z scale is the facing direction (+1 or -1); it is set when moving or
        // holding a wall and read by the slide and the wall kick.
        myTransform.localScale = new Vector3(myTransform.localScale.x, myTransform.localScale.y, 1f);
        col = (BoxCollider) GetComponent(typeof(BoxCollider));
        originalS = col.size;
        aimCon = (AimControl) GetComponent(typeof(AimControl));
        changeCharacter = (ChangeCharacter) GetComponent(typeof(ChangeCharacter));
        s = col.size;
        especialMov = false;
        especialMovEsquerda = false;
        especialMovDireita = false;
        puloDuplo = CharacterStats.puloDuplo;
        // The character is chosen by object name; any name other than the two tested counts as
        // beto.
        if (gameObject.name == "Afonso")
        {
            afonso = true;
            jetParticle = especial;
        }
        else if (gameObject.name == "Didi")
        {
            didi = true;
        }
        else
        {
            beto = true;
        }
    }

    public virtual void Update()
    {
        if (Time.timeScale != 1)
        {
            if (afonso) especial.audio.volume = 0f;
            return;
        }
        // Emission and sound go off every frame and are switched back on only on frames with
        // thrust.
        if (afonso)
        {
            jetParticle.particleSystem.enableEmission = false;
            especial.audio.volume = 0f;
            if (!(deltaY * Mathf.Sign(gravidade) >= 0)) puloJetPack = true;
            if (Input.GetKey(Controles.pular) && puloJetPack && !(charge >= 0.8f) && !stop)
            {
                // Thrust sets vertical speed to 10 toward up rather than adding to it, charging
                // 0.05 per frame.
                deltaY = Mathf.Sign(gravidade) * 10;
                especial.audio.volume = 0.5f;
                jetParticle.particleSystem.enableEmission = true;
                charge += myDeltaTime * 3;
            }
        }
        altura = 5f;
        // Skipped on a moving platform, which carries the hero through the transform hierarchy.
        if (!inMovingPlatform) deltaY -= gravidade * myDeltaTime;
        f = 0f;
        // Two vertical rays at the hero's edges, offset by −0.6 and +0.6 of the width; each
        // reaches 0.84 plus this frame's travel, so deltaY −12 gives 0.84 + 0.2 = 1.04.
        while (f < 2f)
        {
            ray = new Ray(myTransform.position + new Vector3(-(s.z * 1.2f / 2) + s.z * 1.2f * f, 0f), new Vector2(0f, Mathf.Sign(deltaY)));
            if (deltaY != 0 && Physics.Raycast(ray, out hit, 0.84f + Mathf.Abs(deltaY) * myDeltaTime, collisionMask))
            {
                // Rising with a ceiling nearer than 0.7: upward speed is dropped and the second
                // ray is skipped.
                if (!(Mathf.Sign(gravidade) * deltaY <= 0) && !(hit.distance >= 0.7f))
                {
                    deltaY = 0f;
                    break;
                }
                if (!(Mathf.Sign(gravidade) * deltaY > 0)) altura = hit.distance;
                // Moving toward the feet: the hero snaps to 0.8 above the hit point and every
                // airborne flag resets.
                if (!(Mathf.Sign(gravidade) * deltaY > 0))
                {
                    altura = hit.distance;
                    myTransform.position = new Vector3(myTransform.position.x, hit.point.y + 0.8f * Mathf.Sign(gravidade), myTransform.position.z);
                    f2 = 0f;
                    especialJump = false;
                    puloJetPack = false;
                    proibirPuloDuplo = false;
                    wallJumped = false;
                    // Landing effects play only for impacts faster than 5 units per second, and
                    // audioDelay blocks repeats.
                    if (!audioDelay && !(Mathf.Abs(deltaY) <= 5))
                    {
                        this.audio.Stop();
                        poeiraAtual = (GameObject) Instantiate(poeira, transform.position - new Vector3(0f, Mathf.Sign(gravidade) * 0.84f), Quaternion.Euler(Vector3.zero));
                        poeiraAtual.transform.GetChild(0).particleSystem.startSpeed = Mathf.Sign(gravidade) * 2;
                        this.audio.PlayOneShot(fall);
                        audioDelay = true;
                        StartCoroutine_Auto(AudioStop());
                    }
                    canWall = true;
                    wallClose = false;
                    deltaY = 0f;
                    if (afonso) charge = 0f;
                }
                // Landing on a "Moving" object makes it the parent of the hero's parent so the
                // hero rides it; any other hit, including a Moving one touched while rising or
                // dashing, detaches.
                if (hit.transform.gameObject.tag == "Moving" && !(Mathf.Sign(gravidade) * deltaY > 0) && !dashing)
                {
                    transform.parent.transform.parent = hit.transform;
                    inMovingPlatform = true;
                    especialJump = false;
                    myTransform.position = new Vector3(myTransform.position.x, hit.point.y + 0.8f * Mathf.Sign(gravidade), myTransform.position.z);
                    puloJetPack = false;
                    if (!audioDelay && !(Mathf.Abs(deltaY) <= 5))
                    {
                        this.audio.Stop();
                        this.audio.PlayOneShot(fall);
                        poeiraAtual = (GameObject) Instantiate(poeira, transform.position - new Vector3(0f, Mathf.Sign(gravidade) * 0.84f), Quaternion.Euler(Vector3.zero));
                        poeiraAtual.transform.GetChild(0).particleSystem.startSpeed = Mathf.Sign(gravidade) * 2;
                        audioDelay = true;
                        StartCoroutine_Auto(AudioStop());
                    }
                }
                else
                {
                    inMovingPlatform = false;
                    transform.parent.transform.parent = null;
                }
            }
            f += 1f;
        }
        // Two rays toward the feet at the hero's edges; the hero leaves the platform only when
        // both find other ground or find the platform more than 1 unit away, so standing half over
        // its edge keeps the hero attached.
        if (inMovingPlatform)
        {
            f3 = 0f;
            altura = 0f;
            f = 0f;
            while (f < 2f)
            {
                ray = new Ray(myTransform.position + new Vector3(-(s.z / 2) + s.z * f, 0f), new Vector2(0f, -Mathf.Sign(gravidade)));
                if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && (hit.transform.gameObject.tag == "Moving" && hit.distance > 1f || hit.transform.gameObject.tag != "Moving"))
                {
                    f3 += 1;
                    if (f3 == 2)
                    {
                        inMovingPlatform = false;
                        transform.parent.transform.parent = null;
                    }
                }
                f += 1;
            }
        }
        if (Input.GetAxis("Vertical") > 0.2f)
        {
            ray = new Ray(myTransform.position, new Vector3(0f, 0f, 1f));
            // Grabbing a ladder needs deltaY below zero, then hands control to EscadaMov and
            // disables this controller until it is enabled again.
            if (Physics.Raycast(ray, out hit, 10f, specialMask) && hit.transform.gameObject.tag == "Escada" && !(deltaY >= 0) && !stop)
            {
                charge = 0f;
                stop = true;
                canWall = true;
                proibirPuloDuplo = false;
                wallClose = false;
                wallJumped = false;
                ((EscadaMov) GetComponent(typeof(EscadaMov))).enabled = true;
                EscadaMov.escadaObj = hit.transform.gameObject;
                ((EscadaMov) GetComponent(typeof(EscadaMov))).begin = true;
                ((PlayerController) GetComponent(typeof(PlayerController))).enabled = false;
                myTransform.localScale = new Vector3(myTransform.localScale.x, myTransform.localScale.y, Mathf.Sign(deltaX));
                myTransform.position = new Vector3(hit.transform.position.x, myTransform.position.y, myTransform.position.z);
            }
        }
        if (Input.GetAxisRaw("Vertical") < 0 && deltaY == 0 && !dashing)
        {
            // Down on the ground looks for a ladder starting 1 unit lower, to climb down from its
            // top.
            ray = new Ray(myTransform.position - new Vector3(0f, 1f), new Vector3(0f, 0f, 1f));
            if (Physics.Raycast(ray, out hit, 10f, specialMask) && hit.transform.gameObject.tag == "Escada" && !stop)
            {
                stop = true;
                ((EscadaMov) GetComponent(typeof(EscadaMov))).enabled = true;
                aimCon.betoCharge = 0f;
                ((EscadaMov) GetComponent(typeof(EscadaMov))).beginBaixo = true;
                EscadaMov.escadaObj = hit.transform.gameObject;
                ((PlayerController) GetComponent(typeof(PlayerController))).enabled = false;
                myTransform.position = new Vector3(hit.transform.position.x, myTransform.position.y, myTransform.position.z);
            }
        }
        // Jump while holding a wall kicks off it; wallJump sets stop at once, so the air actions
        // and the ground jump below leave this press alone.
        if (Input.GetKeyDown(Controles.pular) && wallClose && canWall && !stop)
        {
            deltaY = Mathf.Sign(gravidade) * jumpHeight;
            canWall = false;
            StartCoroutine_Auto(wallJump());
        }
        // Double jump, once per airtime, 2 weaker than a ground jump.
        if (Input.GetKeyDown(Controles.pular) && !stop && didi && !proibirPuloDuplo && deltaY != 0)
        {
            deltaY = Mathf.Sign(gravidade) * (jumpHeight - 2);
            inMovingPlatform = false;
            this.audio.PlayOneShot(jump);
            transform.parent.transform.parent = null;
            proibirPuloDuplo = true;
        }
        // The air action for beto is a slide in the air; Rasteira skips the dust since
        // proibirPuloDuplo is already set.
        if (Input.GetKeyDown(Controles.pular) && !stop && beto && !proibirPuloDuplo && deltaY != 0)
        {
            proibirPuloDuplo = true;
            StartCoroutine_Auto(Rasteira());
        }
        if (Input.GetKeyDown(Controles.pular) && !dashing && deltaY == 0 && !stop && !(Time.timeScale <= 0.1f))
        {
            // A jump is refused while the stick is held past 0.9 toward the feet, because that
            // press starts a slide further down.
            if (!(Input.GetAxis("Vertical") <= -0.9f) && gravidade > 0 || !(Input.GetAxis("Vertical") >= 0.9f) && !(gravidade >= 0))
            {
                deltaY = Mathf.Sign(gravidade) * jumpHeight;
                inMovingPlatform = false;
                this.audio.PlayOneShot(jump);
                transform.parent.transform.parent = null;
            }
        }
        // Releasing jump while still rising below jumpHeight divides the speed by 5; with
        // jumpHeight 15, deltaY 12 becomes 2.4, and deltaX keeps its old value on that frame.
        if (Input.GetKeyUp(Controles.pular) && !especialJump && !(Mathf.Sign(gravidade) * deltaY <= 0) && !(Mathf.Abs(deltaY) >= jumpHeight)) deltaY /= 5; else if (!stop) deltaX = speed * Input.GetAxisRaw("Horizontal");
        // A slide holds vertical speed at zero, which also skips the landing rays, and moves at
        // dashSpeed in the input direction or, with no input, the facing direction.
        if (dashing && !stop)
        {
            deltaY = 0f;
            if (deltaX == 0) deltaX = transform.localScale.z;
            deltaX = Mathf.Sign(deltaX) * dashSpeed;
        }
        Debug.Log(Input.GetAxis("Vertical"));
        // Holding toward the feet past 0.9 on the ground shrinks the collider to 0.9 high, shifted
        // 0.3 toward the feet.
        if ((!(Input.GetAxis("Vertical") >= -0.9f) && gravidade > 0 || !(Input.GetAxis("Vertical") <= 0.9f) && !(gravidade >= 0)) && !dashing && deltaY == 0 && !stop)
        {
            Debug.Log("abaixando");
            col.center = new Vector3(col.center.x, -0.3f, col.center.z);
            col.size = new Vector3(col.size.x, 0.9f, col.size.z);
            ducking = true;
        }
        else if (ducking && !dashing)
        {
            ducking = false;
            col.size = new Vector3(col.size.x, originalS.y, col.size.z);
            col.center = new Vector3(col.center.x, 0, col.center.z);
        }
        // The same duck input plus jump starts a ground slide.
        if (Input.GetKeyDown(Controles.pular))
        {
            if (!(Input.GetAxis("Vertical") >= -0.9f) && gravidade > 0 || !(Input.GetAxis("Vertical") <= 0.9f) && !(gravidade >= 0))
            {
                if (!delay && !cantDash && deltaY == 0 && !stop) StartCoroutine_Auto(Rasteira());
            }
        }
        // While stopped, horizontal speed eases toward zero by 5/60 of the gap each frame; 13
        // becomes about 11.9.
        if (stop) deltaX = Mathf.Lerp(deltaX, 0f, 5 * myDeltaTime);
        // Facing follows movement, except while holding a wall or until canWall returns after a
        // kick.
        if (deltaX != 0 && !stop && Time.timeScale == 1 && !wallClose && canWall)
        {
            myTransform.localScale = new Vector3(myTransform.localScale.x, myTransform.localScale.y, Mathf.Sign(deltaX));
        }
        finalmovement.y = deltaY;
        finalmovement.x = deltaX;
        if (especialMov && !inMovingPlatform && !stop)
        {
            if (especialMovDireita) finalmovement.x += 2;
            if (especialMovEsquerda) finalmovement.x -= 2;
        }
        f = 0f;
        // Three rays from the front edge at heights originalS.y/2.2 apart, starting skin above the
        // lowest; with a height of 1.6 the offsets are about −0.717, 0.01 and 0.737.
        while (f < 3f)
        {
            ray = new Ray(myTransform.position + new Vector3(Mathf.Sign(finalmovement.x) * s.z / 2, -originalS.y / 2.2f + skin + originalS.y / 2.2f * f), new Vector2(finalmovement.x, 0f));
            Debug.DrawRay(ray.origin, ray.direction);
            if (Physics.Raycast(ray, out hit, 0.1f + Mathf.Abs(finalmovement.x) * myDeltaTime, collisionMask))
            {
                // An airborne hero pressed against a wall holds on, its back to the wall so that
                // wallJump pushes it away; WallOut ends the hold.
                if (deltaY != 0 && !wallClose)
                {
                    wallClose = true;
                    myTransform.localScale = new Vector3(myTransform.localScale.x, myTransform.localScale.y, -Mathf.Sign(finalmovement.x));
                    this.audio.PlayOneShot(wallClimb);
                    poeiraAtual = (GameObject) Instantiate(poeiraParede, hit.point, Quaternion.Euler(Vector3.zero));
                    StartCoroutine_Auto(WallOut());
                }
                // Any side hit cancels this frame's horizontal move.
                finalmovement.x = 0f;
            }
            f += 1f;
        }
        // In the air, one more ray from 0.2 beyond the leading top or bottom edge stops horizontal
        // motion at ledge corners the side rays miss.
        if (deltaY != 0)
        {
            ray = new Ray(myTransform.position + new Vector3(Mathf.Sign(finalmovement.x) * s.z / 2, Mathf.Sign(deltaY) * s.y / 2 + Mathf.Sign(deltaY) * 0.2f), new Vector2(finalmovement.x, 0f));
            Debug.DrawRay(ray.origin, ray.direction);
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, collisionMask) && !(hit.distance > 0.1f)) finalmovement.x = 0f;
        }
        if (ducking && !dashing) finalmovement.x = 0f;
        transform.position = transform.position + finalmovement * myDeltaTime;
    }

    /// <summary>
    /// Slides for 0.4 s at dashSpeed, 9 × 0.4 = 3.6 units, blocking character change, further
    /// slides and jumping, then calls FinishDash unless dashing was already cleared.
    /// </summary>
    public virtual IEnumerator Rasteira()
    {
        Vector3 center = col.center;
        // The slide collider is 0.7 high, shifted 0.3 toward the feet; the centre is local and the
        // hero's y scale flips with gravity, so it stays on the floor under either gravity.
        center.y = -0.3f;
        col.center = center;
        Vector3 size = col.size;
        size.y = 0.7f;
        col.size = size;
        inMovingPlatform = false;
        if (!proibirPuloDuplo)
        {
            poeiraAtual = (GameObject) Instantiate(poeiraRasteira, transform.position, Quaternion.Euler(Vector3.zero));
            // The dust child is angled for facing +1 and flipped with the whole effect under
            // reversed gravity.
            if (transform.localScale.z == 1)
            {
                Vector3 childAngles = poeiraAtual.transform.GetChild(0).eulerAngles;
                childAngles.x = 225;
                poeiraAtual.transform.GetChild(0).eulerAngles = childAngles;
            }
            if (!(gravidade >= 0))
            {
                Vector3 angles = poeiraAtual.transform.eulerAngles;
                angles.x = 180;
                poeiraAtual.transform.eulerAngles = angles;
            }
        }
        this.audio.PlayOneShot(dash);
        dashing = true;
        delay = true;
        changeCharacter.cantChange = true;
        cantDash = true;
        yield return new WaitForSeconds(0.4f);
        if (dashing) FinishDash();
    }

    /// <summary>
    /// Restores the full collider, or goes straight to the duck shape if duck input is still held
    /// and the hero is not stopped, then clears the slide flags.
    /// </summary>
    public virtual void FinishDash()
    {
        Vector3 center = col.center;
        center.y = 0;
        col.center = center;
        col.size = originalS;
        if (!(Input.GetAxis("Vertical") >= -0.9f) && gravidade > 0 || !(Input.GetAxis("Vertical") <= 0.9f) && !(gravidade >= 0))
        {
            if (!stop)
            {
                Vector3 duckCenter = col.center;
                duckCenter.y = -0.3f;
                col.center = duckCenter;
                Vector3 duckSize = col.size;
                duckSize.y = 0.9f;
                col.size = duckSize;
            }
        }
        changeCharacter.cantChange = false;
        delay = false;
        dashing = false;
        cantDash = false;
    }

    /// <summary>
    /// Pushes off the held wall, the way the character faces (its back is to the wall), at 13 units
    /// per second, and blocks input for 0.3 s through stop.
    /// </summary>
    public virtual IEnumerator wallJump()
    {
        stop = true;
        wallJumped = true;
        // Pressing into a wall on the right sets the z scale to −1, so deltaX becomes −13 and the
        // hero moves left.
        deltaX = -Mathf.Sign(-transform.localScale.z) * 13f;
        yield return new WaitForSeconds(0.3f);
        stop = false;
    }

    /// <summary>
    /// Keeps audioDelay set for five waits of 0.1 s, then clears it so the next landing can play
    /// again.
    /// </summary>
    public virtual IEnumerator AudioStop()
    {
        audioDelay = true;
        yield return new WaitForSeconds(0.1f);
        audioDelay = true;
        yield return new WaitForSeconds(0.1f);
        audioDelay = true;
        yield return new WaitForSeconds(0.1f);
        audioDelay = true;
        yield return new WaitForSeconds(0.1f);
        audioDelay = true;
        yield return new WaitForSeconds(0.1f);
        audioDelay = false;
    }

    /// <summary>
    /// Checks every 0.1 s; the hold ends once landing clears wallClose, horizontal motion is free
    /// again (as right after a wall kick) or horizontal input is released, and canWall then
    /// returns.
    /// </summary>
    public virtual IEnumerator WallOut()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (!wallClose || finalmovement.x != 0 || deltaX == 0)
            {
                canWall = true;
                wallClose = false;
                yield break;
            }
        }
    }
}
