/*
 * Moves a truck boss that follows the orthographic camera and, after four seconds, starts its
 * animation and an endless missile loop, then three seconds later the laser animation. Fall shakes
 * the camera after saving its height, and OnDisable restores that height if the shake is cut
 * short.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class OptimusTruck : MonoBehaviour
{
	public AudioClip fall;
	public LayerMask collisionMask;
	[HideInInspector]
	public GameObject camOrto;
	[HideInInspector]
	public Transform camOrtoTransform;
	[HideInInspector]
	public Transform myTransform;
	[HideInInspector]
	public float gravidade;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public RaycastHit hit;
	[HideInInspector]
	public float contador;
	[HideInInspector]
	public float deltaY;
	[HideInInspector]
	public float i;
	[HideInInspector]
	public float camBeforeY;
	public float tempoMissil;
	public GameObject missle;
	public virtual IEnumerator Start()
	{
		camOrto = GameObject.Find("CameraOrto");
		((MotoFlip) GameObject.Find("Moto").GetComponent(typeof(MotoFlip))).enabled = true;
		camOrtoTransform = camOrto.transform;
		myTransform = transform;
		yield return new WaitForSeconds(4);
		animation.Play();
		StartCoroutine(BeginMissles());
		yield return new WaitForSeconds(3);
		GameObject.Find("OptimusLaser").animation.Play();
		gravidade = 30;
	}
	
	public virtual void LateUpdate()
	{
		// Eases x toward a point 0.6 units left of the camera. At 60 fps, 10 * deltaTime closes
		// about a sixth of the remaining gap each frame.
		myTransform.position = new Vector3(Mathf.Lerp(myTransform.position.x, camOrtoTransform.position.x - 0.6f, 10 * Time.deltaTime), myTransform.position.y, myTransform.position.z);
	}
	
	public virtual void OnDisable()
	{
		((Shake) camOrto.GetComponent(typeof(Shake))).enabled = false;
		// Puts back the height Fall saved, so disabling this object mid-shake does not leave the
		// camera offset.
		camOrtoTransform.transform.position = new Vector3(camOrtoTransform.transform.position.x, camBeforeY, camOrtoTransform.transform.position.z);
	}
	
	public virtual IEnumerator Fall()
	{
		camBeforeY = camOrtoTransform.transform.position.y;
		((Shake) camOrto.GetComponent(typeof(Shake))).enabled = true;
		audio.PlayOneShot(fall);
		yield return new WaitForSeconds(0.6f);
		((Shake) camOrto.GetComponent(typeof(Shake))).enabled = false;
		camOrtoTransform.transform.position = new Vector3(camOrtoTransform.transform.position.x, camBeforeY, camOrtoTransform.transform.position.z);
	}
	
	public virtual IEnumerator BeginMissles()
	{
		// The counter walks an eight-step pattern of offsets below the camera: 3, 1.5, 3, 1.5, 3,
		// 1.5, 1.5, 0.5. Step 8 resets it to 0, so the pattern repeats. Each missile spawns after
		// tempoMissil, 13 units left of the camera at z 0.
		contador = 0;
		while (true)
		{
			contador = contador + 1;
			if (contador == 1)
			{
				i = 3;
			}
			if (contador == 2)
			{
				i = 1.5f;
			}
			if (contador == 3)
			{
				i = 3;
			}
			if (contador == 4)
			{
				i = 1.5f;
			}
			if (contador == 5)
			{
				i = 3;
			}
			if (contador == 6)
			{
				i = 1.5f;
			}
			if (contador == 7)
			{
				i = 1.5f;
			}
			if (contador == 8)
			{
				i = 0.5f;
				contador = 0;
			}
			yield return new WaitForSeconds(tempoMissil);
			UnityEngine.Object.Instantiate(missle, new Vector3(camOrtoTransform.position.x - 13, camOrtoTransform.position.y - i, 0), Quaternion.Euler(Vector3.zero));
		}
	}
	
	public virtual void NextAnim()
	{
		animation.clip = animation.GetClip("TruckLoop");
		animation.Play();
	}
}
