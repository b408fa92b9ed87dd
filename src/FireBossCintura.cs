/*
 * Watches this part's life and, once it is 75 or below while the parent FireBoss is not jumping,
 * puts the boss into its falling state: it stops the boss's movement, gun and firing, plays the
 * falling clip and shakes the camera 1.8 seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FireBossCintura : MonoBehaviour
{
	[HideInInspector]
	public Transform pai;

	public virtual IEnumerator Start()
	{
		pai = transform.parent;
		// Checked every 0.3 seconds, so a hit that lands mid-jump only takes effect after the jump
		// ends.
		while (((EnemyHit)GetComponent(typeof(EnemyHit))).life > 75 || ((FireBoss)pai.GetComponent(typeof(FireBoss))).jumping)
		{
			yield return new WaitForSeconds(0.3f);
		}
		((EnemyHit)GetComponent(typeof(EnemyHit))).life = 100;
		pai.animation.Stop();
		((FireBoss)pai.gameObject.GetComponent(typeof(FireBoss))).dead = true;
		((FireBoss)pai.gameObject.GetComponent(typeof(FireBoss))).moving = false;
		((FireBoss)pai.gameObject.GetComponent(typeof(FireBoss))).jumping = false;
		pai.animation.clip = pai.animation.GetClip("FireBossFalling");
		pai.animation.Play();
		// Detaching first lets the parent move to this part's x without carrying the part along;
		// reattaching and zeroing the local x then centres the part on the parent.
		transform.parent = null;
		pai.transform.position = new Vector3(transform.position.x, pai.transform.position.y, pai.transform.position.z);
		transform.parent = pai;
		transform.localPosition = new Vector3(0f, transform.localPosition.y, transform.localPosition.z);
		((FireBossGun)((FireBoss)pai.gameObject.GetComponent(typeof(FireBoss))).parentObj.GetComponent(typeof(FireBossGun))).enabled = false;
		((FireBoss)pai.GetComponent(typeof(FireBoss))).enabled = false;
		((FireBossGun)((FireBoss)pai.GetComponent(typeof(FireBoss))).parentObj.GetComponent(typeof(FireBossGun))).throwFire = false;
		pai.animation.Stop();
		pai.animation.clip = pai.animation.GetClip("FireBossFalling");
		pai.animation.Play();
		yield return new WaitForSeconds(1.8f);
		NewCameraMovement.shake = true;
	}
}
