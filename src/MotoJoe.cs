/*
 * Drives an enemy bike that keeps ahead of the player, jumps over drops and obstacles and fires
 * bursts of bullets. Update applies gravity to deltaY, lands the bike on collisionMask ground and
 * slides its x toward the player's x plus destinoX. OnEnable starts four coroutines that share
 * these fields. AI jumps by setting deltaY and shrinks destinoX, Fire spawns bullets, ClearParent
 * detaches the object and StartFunction counts posExtra down.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MotoJoe : MonoBehaviour
{
  public GameObject bala;
  public LayerMask collisionMask;
  [HideInInspector]
  public GameObject balaAtual;
  [HideInInspector]
  public Ray ray;
  [HideInInspector]
  public RaycastHit hit;
  [HideInInspector]
  public float randomNum;
  [HideInInspector]
  public float i;
  public float posExtra;
  [HideInInspector]
  public float destinoX = 8;
  public GameObject fireSprite;
  public GameObject normalSprite;
  public Transform player;
  [HideInInspector]
  public float deltaY;
  [HideInInspector]
  public Transform myTransform;
  [HideInInspector]
  public Vector3 finalmovement;
  
  public void Start ()
  {
    this.myTransform = this.transform;
    this.destinoX = 9;
  }
  
  public void Update ()
  {
    // Gravity is 30 units/s², so a jump of 13 peaks after about 0.43 s, about 2.8 units up.
    this.deltaY -= 30 * Time.deltaTime;
    this.ray = new Ray(this.myTransform.position, new Vector2(0, this.deltaY));
    if (Physics.Raycast(this.ray, out this.hit, Mathf.Infinity, this.collisionMask) && ! (this.deltaY >= 0)) {
      // Snaps only while falling and within 1.1 units of the hit; for example, y 3.05 over ground
      // at 2 lands at 3.
      if (!(this.myTransform.position.y - this.hit.point.y >= 1.1f)) {
        Vector3 groundPosition = this.myTransform.position;
        groundPosition.y = this.hit.point.y + 1;
        this.myTransform.position = groundPosition;
        this.deltaY = 0;
      }
    }
    this.finalmovement.y = this.deltaY;
    this.myTransform.position += this.finalmovement * Time.deltaTime;
    Vector3 position = this.myTransform.position;
    position.x = Mathf.MoveTowards(this.myTransform.position.x, this.player.transform.position.x + this.destinoX, 14 * Time.deltaTime);
    this.myTransform.position = position;
  }
  
  public void OnEnable ()
  {
    StartCoroutine(AI());
    StartCoroutine(Fire());
    StartCoroutine(ClearParent());
    StartCoroutine(StartFunction());
    // When no object tagged Player exists, player keeps whatever was assigned in the inspector.
    if (GameObject.FindWithTag("Player") != null) {
      this.player = GameObject.FindWithTag("Player").transform;
    }
  }
  
  public IEnumerator StartFunction ()
  {
    this.posExtra = 9;
    yield return new WaitForSeconds(3);
    for(;;) {
      yield return new WaitForSeconds(0.3f);
      this.posExtra -= 0.3f;
    }
  }
  
  public IEnumerator ClearParent ()
  {
    yield return new WaitForSeconds(0.1f);
    this.transform.parent = null;
  }
  
  public IEnumerator AI ()
  {
    while (enabled) {
      yield return new WaitForSeconds(0.15f);
      // Probes straight down from 4 units ahead. A hit more than 5 units below that point counts
      // as a drop and triggers a jump, but only when grounded (deltaY 0).
      this.ray = new Ray(this.myTransform.position + new Vector3(4, 0, 0), new Vector2(0,  - 1));
      if (Physics.Raycast(this.ray, out this.hit, Mathf.Infinity, this.collisionMask) && ! (this.hit.distance <= 5) && this.deltaY == 0) {
        this.deltaY = 13;
      }
      this.ray = new Ray(this.myTransform.position, new Vector2(1, 0));
      if (Physics.Raycast(this.ray, out this.hit, Mathf.Infinity, this.collisionMask)) {
        if (!(this.hit.distance >= 4) && this.deltaY == 0) {
          this.deltaY = 13;
        }
        // An obstacle closer than 1 unit ahead kills the bike, and EnemyHit's death prefab is
        // spawned in its place.
        if (!(this.hit.distance >= 1)) {
          Instantiate((this.GetComponent("EnemyHit") as EnemyHit).myDeath, this.transform.position, Quaternion.Euler(Vector3.zero));
          Destroy(this.gameObject);
        }
      }
      // Every 0.15 s the follow offset drops by 0.1, so starting from 9 it reaches 0 after 13.5 s.
      this.destinoX -= 0.1f;
    }
  }
  
  public IEnumerator Fire ()
  {
    while (enabled) {
      yield return new WaitForSeconds(1.5f);
      this.fireSprite.renderer.enabled = true;
      this.normalSprite.renderer.enabled = false;
      yield return new WaitForSeconds(0.8f);
      // The int overload excludes the upper bound, so each burst has 1 to 3 bullets.
      this.randomNum = Random.Range(1, 4);
      this.i = 0;
      while (this.i < this.randomNum) {
        this.balaAtual = (GameObject)Instantiate(this.bala, this.myTransform.position + new Vector3(-1, 0.2f, 0), Quaternion.Euler(Vector3.zero));
        (this.balaAtual.GetComponent("Move") as Move).movement.x = -4;
        yield return new WaitForSeconds(0.1f);
        this.i += 1;
      }
      yield return new WaitForSeconds(0.5f);
      this.fireSprite.renderer.enabled = false;
      this.normalSprite.renderer.enabled = true;
    }
  }
}
