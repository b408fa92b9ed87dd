/*
 * Drives a flying enemy that bobs vertically inside a height band and, every few seconds, halts to
 * fire four projectiles toward the player. Update moves it by movement each frame, MoveCycle
 * reverses that value at the band edges, and FireCycle zeroes it during a burst and restores it
 * afterwards.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Pterodactyl : MonoBehaviour
{
	public virtual void OnEnable()
	{
		((AnimatedTiles)GetComponent(typeof(AnimatedTiles))).rowNumber = 0;
		movement = -velocidade;
		StartCoroutine_Auto(FireCycle());
		StartCoroutine_Auto(MoveCycle());
	}

	public virtual void Start()
	{
		// limiteMin is entered as an offset from the start height: starting at y 5 with limiteMin
		// -3 gives a band from 2 to 5.
		limiteMin = transform.position.y + limiteMin;
		limiteMax = transform.position.y;
	}

	public virtual IEnumerator FireCycle()
	{
		while (true)
		{
			// Adds 0 to 2 random seconds, so with delay 3 each burst starts 3 to 5 seconds after
			// the previous one ends.
			yield return new WaitForSeconds(delay + UnityEngine.Random.value * 2);
			LookPlayer();
			((AnimatedTiles)GetComponent(typeof(AnimatedTiles))).rowNumber = 1;
			movementBefore = movement;
			// While movement is zero, MoveCycle cannot reverse it, because it only acts on a
			// positive or negative value.
			movement = 0;
			yield return new WaitForSeconds(0.3f);
			i = 0;
			for (; i < 4; i++)
			{
				yield return new WaitForSeconds(0.3f);
				// Spawns one unit ahead in the facing direction, which is the sign of the x scale
				// that LookPlayer just set.
				balaAtual = (GameObject)UnityEngine.Object.Instantiate(bala, transform.position + new Vector3(Mathf.Sign(transform.localScale.x), 0, -1), Quaternion.Euler(Vector3.zero));
				((MovimentoSeno)balaAtual.GetComponent(typeof(MovimentoSeno))).velocidadeX = Mathf.Sign(transform.localScale.x) * 4;
				((MovimentoSeno)balaAtual.GetComponent(typeof(MovimentoSeno))).velocidadeY = -10;
				Vector3 scale = balaAtual.transform.localScale;
				scale.y = 1;
				balaAtual.transform.localScale = scale;
				scale = balaAtual.transform.localScale;
				scale.x = 1;
				balaAtual.transform.localScale = scale;
			}
			yield return new WaitForSeconds(0.3f);
			((AnimatedTiles)GetComponent(typeof(AnimatedTiles))).rowNumber = 0;
			movement = movementBefore;
		}
	}

	public virtual IEnumerator MoveCycle()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.3f);
			if (movement > 0 && transform.position.y > limiteMax || movement < 0 && transform.position.y < limiteMin)
			{
				movement = -movement;
			}
		}
	}

	public virtual void LookPlayer()
	{
		Vector3 scale = transform.localScale;
		// Faces -x by default and switches to +x only when a player exists strictly to its right.
		scale.x = -3.5f;
		transform.localScale = scale;
		if (GameObject.FindWithTag("Player") != null)
		{
			if (!(GameObject.FindWithTag("Player").transform.position.x <= transform.position.x))
			{
				scale = transform.localScale;
				scale.x = 3.5f;
				transform.localScale = scale;
			}
		}
	}

	public virtual void Update()
	{
		Vector3 position = transform.position;
		position.y = transform.position.y + movement * Time.deltaTime;
		transform.position = position;
	}


    public float delay;

    public GameObject bala;

    [HideInInspector]
    public int i;

    [HideInInspector]
    public GameObject balaAtual;

    [HideInInspector]
    public float movementBefore;

    [HideInInspector]
    public float movement;

    public float limiteMin;

    [HideInInspector]
    public float limiteMax;

    public float velocidade;
}
