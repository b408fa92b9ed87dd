using UnityEngine;

[System.Serializable]
public class EspinhoMovedor : MonoBehaviour 
{
	public float deltaX;
	public float deltaY;
	public Ray ray;
	public RaycastHit hit;
	public Transform myTransform;
	public LayerMask collisionMask;

	virtual public void Start () 
	{
		myTransform = transform;
	}
	
	//=====Anda enquanto visível. Se encontrar algo na direção do movimento inverte o sinal de deltaX e deltaY (a direção depende do que foi
	//colocado no Inspector no gameObject que usa esse script)======//
	virtual public void Update () 
	{
		// Movement only happens while on-screen. deltaX and deltaY from the Inspector give both
		// the direction and the speed in units per second.
		if (renderer.isVisible)
		{
			//Frente:
			ray = new Ray(myTransform.position, new Vector2(deltaX, deltaY));
			// Objects tagged "Moving" are passed through. Anything else within 0.5 units reverses
			// both axes, so the spike goes back along its path.
			if (Physics.Raycast(ray, out hit, 0.5f, collisionMask) && hit.transform.gameObject.tag!="Moving") //se colidiu com algo nessa direcao e esse algo não é "Moving"
			{
				deltaX=-deltaX;
				deltaY=-deltaY;
			}
			
			myTransform.position=myTransform.position+new Vector3(deltaX,deltaY)*Time.deltaTime;
		}
	}
}
