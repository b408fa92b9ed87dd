/*
 * Runs an enemy that alternates between idling and walking through coroutines that hand off to
 * each other: Next idles and rolls a chance to start WalkCycle, which animates a sprite strip by
 * shifting the texture offset and then returns to Next. Update moves the object only while walking
 * is set, and turns it around at walls and ledges. A layer 8 contact while idle runs Flash, which
 * blinks the shader, spawns espinhos and resumes walking. The stopped, walking and flashing flags
 * are shared by these coroutines and Update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Turtle : MonoBehaviour
{
	public float velocity;
	public LayerMask collisionMask;
	public GameObject espinhos;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	[HideInInspector]
	public Vector2 offset;
	[HideInInspector]
	public float offsetX;
	[HideInInspector]
	public float i;
	[HideInInspector]
	public float i2;
	[HideInInspector]
	public float i3;
	[HideInInspector]
	public Shader flashShader;
	[HideInInspector]
	public Shader originalShader;
	[HideInInspector]
	public bool stopped;
	[HideInInspector]
	public bool flashing;
	[HideInInspector]
	public bool walking;
	public int gravidade;

	public virtual void Start ()
	{
		// A zero gravidade falls back to -1, so the ledge probe in Update points down the y axis.
		if (gravidade == 0) {
			gravidade = -1;
		}
		offsetX = 0.25f;
		StartCoroutine (Next ());
		flashShader = Shader.Find ("GUI/Text Shader");
		// The material's starting shader is kept so Flash can restore it after each blink.
		originalShader = renderer.material.shader;
	}
//metodo chamado a cada vez que o objeto é reativado
public virtual void  OnEnable (){
// A yaw of 0, a z scale of 1 and a negative velocity are one consistent facing; the block below
// sets all three the other way when the player is to the right.
transform.eulerAngles=new Vector3 (transform.eulerAngles.x,  0, transform.eulerAngles.z);
transform.localScale=new Vector3 (transform.localScale.x, transform.localScale.y,  1);
velocity= -Mathf.Abs(velocity) ;
offset.x=0;
renderer.material.SetTextureOffset("_MainTex", offset);
gameObject.layer=16;
walking=false;
flashing=false;
stopped=false;
if (GameObject.FindWithTag("Player").transform.position.x > transform.position.x ){
transform.eulerAngles=new Vector3 (transform.eulerAngles.x,  180, transform.eulerAngles.z);
transform.localScale=new Vector3 (transform.localScale.x, transform.localScale.y,  -1);
velocity= Mathf.Abs(velocity);
}


StartCoroutine(Next());
}
	public virtual void Update ()
	{
		if (walking) {
			transform.position = new Vector3 (transform.position.x + velocity * Time.deltaTime, transform.position.y, transform.position.z);
			ray = new Ray (transform.position, new Vector2 (velocity, 0));
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, (int)collisionMask)) {
				// Reversing means changing yaw, z scale and velocity together, so the sprite keeps
				// facing the way it moves.
				if (hit.distance < 0.5f) {
					transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y + 180, transform.eulerAngles.z);
					transform.localScale = new Vector3 (transform.localScale.x, transform.localScale.y, -transform.localScale.z);
					velocity = -velocity;
				}
			}
			// The ledge probe starts 0.5 units ahead in the walking direction and points along
			// gravidade, so no floor, or a floor more than 1 unit away, counts as a ledge.
			ray = new Ray (transform.position + (Vector3)new Vector2 (Mathf.Sign (velocity) * 0.5f, 0), new Vector2 (0, gravidade));
			if (!Physics.Raycast (ray, out hit, Mathf.Infinity, (int)collisionMask) || hit.distance > 1) {
				transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y + 180, transform.eulerAngles.z);
				transform.localScale = new Vector3 (transform.localScale.x, transform.localScale.y, -transform.localScale.z);
				velocity = -velocity;
			}
		}
	}
	public virtual void OnCollisionEnter (Collision hit)
	{
		// Requiring stopped and not flashing keeps repeated contacts from starting overlapping
		// Flash coroutines.
		if (hit.gameObject.layer == 8 && stopped && !flashing) {
			StartCoroutine (Flash ());
		}
		if (hit.gameObject.tag == "Bazooka2") {
			hit.gameObject.audio.volume = 0;
			(GetComponent (typeof(EnemyHit)) as EnemyHit).hit = true;
			(GetComponent (typeof(EnemyHit)) as EnemyHit).life = (GetComponent (typeof(EnemyHit)) as EnemyHit).life - 1;
		}
	}
	public virtual IEnumerator Flash ()
	{
		// Clearing stopped ends Next's idle loop and stops it from starting its own WalkCycle,
		// since Flash starts one itself.
		stopped = false;
		offset.x = 0;
		renderer.material.SetTextureOffset ("_MainTex", offset);
		i3 = 0;
		flashing = true;
		yield return new WaitForSeconds (0.3f);
		// The sprite blinks three times at 0.3 s per blink, so Flash lasts 0.3 + 0.9 + 0.3 = 1.5
		// s.
		while (i3 < 3) {
			renderer.material.shader = flashShader;
			yield return new WaitForSeconds (0.15f);
			renderer.material.shader = originalShader;
			yield return new WaitForSeconds (0.15f);
			i3 = i3 + 1;
		}
		Instantiate (espinhos, transform.position, Quaternion.Euler (new Vector3 (0, 0, transform.eulerAngles.z)));
		stopped = true;
		offset.x = 0;
		renderer.material.SetTextureOffset ("_MainTex", offset);
		yield return new WaitForSeconds (0.3f);
		flashing = false;
		StartCoroutine (WalkCycle ());
		stopped = false;
	}
	public virtual IEnumerator Next ()
	{
		stopped = true;
		offset.x = 0;
		renderer.material.SetTextureOffset ("_MainTex", offset);
		yield return new WaitForSeconds (0.3f);
		i = 0;
		// The integer Random.Range(0, 10) gives 0 to 9, so each 0.5 s roll ends the idle with
		// chance 3/10.
		while (!(i >= 7) && stopped) {
			offset.x = 0;
			renderer.material.SetTextureOffset ("_MainTex", offset);
			yield return new WaitForSeconds (0.5f);
			i = Random.Range (0, 10);
		}
		if (stopped) {
			StartCoroutine (WalkCycle ());
			stopped = false;
		}
	}
	public virtual IEnumerator WalkCycle ()
	{
		i = 0;
		gameObject.layer = 15;
		walking = true;
		// The bound is re-rolled as 1 or 2 on each pass, so one cycle always runs and a second
		// runs with chance 1/2.
		while (i < Random.Range (1, 3)) {
			offset.x = 0;
			i2 = 0;
			// The frames step through offsets 0.25, 0.5 and 0.75, and then back to 0.5, at 0.3 s
			// each.
			while (i2 < 3) {
				offset.x = offset.x + offsetX;
				renderer.material.SetTextureOffset ("_MainTex", offset);
				i2 = i2 + 1;
				yield return new WaitForSeconds (0.3f);
			}
			offset.x = offset.x - offsetX;
			renderer.material.SetTextureOffset ("_MainTex", offset);
			yield return new WaitForSeconds (0.3f);
			i = i + 1;
		}
		gameObject.layer = 16;
		walking = false;
		StartCoroutine (Next ());
	}
}
