/*
 * Moves a flying enemy through two alternating coroutine phases that only set deltaX and deltaY,
 * which Update then applies. Down patrols and fires bursts, then sets a vertical speed. When
 * Update sees y pass posYmax, it starts Up, which patrols 3 units further left and drops spiders
 * from a door. When y passes posYmin, Update starts Down again.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Planador : MonoBehaviour
{
	public float horizontalSpeed;
	public float verticalSpeed;
	public GameObject porta;
	public GameObject aranha;
	[HideInInspector]
	public GameObject aranhaAtual;
	public GameObject bala;
	public Transform metralhadora;
	[HideInInspector]
	public int i;
	[HideInInspector]
	public int f;
	public float posXmin;
	public float posXmax;
	public float posYmin;
	public float posYmax;
	[HideInInspector]
	public float deltaX;
	[HideInInspector]
	public float deltaY;
	[HideInInspector]
	public EnemyHit life;
	public GameObject danoObj;
	public GameObject particleObj;
	[HideInInspector]
	public float originalLife;
	[HideInInspector]
	public bool notFast;
	public virtual void Start()
	{
		StartCoroutine(Down());
		this.life = (EnemyHit) this.GetComponent(typeof(EnemyHit));
		this.originalLife = this.life.life;
	}
	
	public virtual void Update()
	{
		// When life drops below a third of its start, this shows damage effects and multiplies
		// horizontal speed by 1.5. For example, a starting life of 30 triggers below 10. notFast
		// keeps this to a single time.
		if (!notFast && !(life.life >= originalLife / 3))
		{
			danoObj.SetActive(true);
			particleObj.SetActive(true);
			deltaX = 1.5f * deltaX;
			((Shake) this.GetComponent(typeof(Shake))).movement.x = 1.3f;
			horizontalSpeed = 1.5f * horizontalSpeed;
			notFast = true;
		}
		// Below 3 life, it is held at 3 while x is past posXmax - 3. With posXmax 20, it cannot
		// die beyond x 17.
		if (!(life.life >= 3))
		{
			if (!(transform.position.x <= posXmax - 3))
			{
				life.life = 3;
			}
		}
		if (deltaX != 0)
		{
			transform.position = new Vector3(transform.position.x + deltaX * Time.deltaTime, transform.position.y, transform.position.z);
			// Flips direction once a bound is crossed. The one-frame overshoot is left as is.
			if (!(deltaX <= 0))
			{
				if (!(transform.position.x <= posXmax))
				{
					deltaX = -deltaX;
				}
			}
			if (!(deltaX >= 0))
			{
				if (!(transform.position.x >= posXmin))
				{
					deltaX = -deltaX;
				}
			}
		}
		if (deltaY != 0)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + deltaY * Time.deltaTime, transform.position.z);
			if (!(deltaY <= 0))
			{
				if (!(transform.position.y <= posYmax))
				{
					// Clearing deltaY first keeps later frames from starting the coroutine again.
					deltaY = 0;
					StartCoroutine(Up());
				}
			}
			if (!(deltaY >= 0))
			{
				if (!(transform.position.y >= posYmin))
				{
					deltaY = 0;
					StartCoroutine(Down());
				}
			}
		}
	}
	
	public virtual IEnumerator Down()
	{
		deltaX = horizontalSpeed;
		i = 0;
		// Integer Range(1, 3) yields 1 or 2, so there are 6 or 7 bursts of ten shots. A second
		// passes without counting while the renderer isn't visible.
		while (i < 5 + UnityEngine.Random.Range(1, 3))
		{
			yield return new WaitForSeconds(1);
			if (this.renderer.isVisible)
			{
				f = 0;
				while (f < 10)
				{
					UnityEngine.Object.Instantiate(bala, metralhadora.position, Quaternion.Euler(Vector3.zero));
					yield return new WaitForSeconds(0.07f);
					f++;
				}
				i++;
			}
		}
		deltaX = 0;
		deltaY = verticalSpeed;
	}
	
	public virtual IEnumerator Up()
	{
		deltaX = horizontalSpeed;
		// Shifts both patrol bounds 3 left for this phase; the end of Up restores them.
		posXmin -= 3;
		posXmax -= 3;
		i = 0;
		while (i < 5 + UnityEngine.Random.Range(1, 3))
		{
			// Steps the door texture offset from 0.75 down to 0, spawns a spider at the door at z
			// 0 with its AranhaDrop deltaY set to 10, then steps the offset back up.
			porta.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.75f));
			yield return new WaitForSeconds(0.2f);
			porta.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
			yield return new WaitForSeconds(0.2f);
			porta.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.25f));
			yield return new WaitForSeconds(0.2f);
			porta.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
			yield return new WaitForSeconds(0.3f);
			this.aranhaAtual = (GameObject) UnityEngine.Object.Instantiate(aranha, porta.transform.position, Quaternion.Euler(Vector3.zero));
			aranhaAtual.transform.position = new Vector3(aranhaAtual.transform.position.x, aranhaAtual.transform.position.y, 0);
			((AranhaDrop) aranhaAtual.GetComponent(typeof(AranhaDrop))).deltaY = 10;
			yield return new WaitForSeconds(0.1f);
			porta.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.25f));
			yield return new WaitForSeconds(0.2f);
			porta.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
			yield return new WaitForSeconds(0.2f);
			porta.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.75f));
			yield return new WaitForSeconds(0.1f);
			i++;
		}
		yield return new WaitForSeconds(1.3f);
		posXmin += 3;
		posXmax += 3;
		deltaX = 0;
		deltaY = -verticalSpeed;
	}
}
