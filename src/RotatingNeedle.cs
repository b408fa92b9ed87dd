using UnityEngine;
using System.Collections;

/// <summary>
/// Patrols between two marker objects, cycles a sprite-sheet offset every 0.07 s and grows or
/// shrinks its collider in step; a bullet hit freezes it for 1.2 s plus four flashes.
/// </summary>
[System.Serializable]
public class RotatingNeedle : MonoBehaviour
{
    public Transform limiteMinObj;
	public Transform limiteMaxObj;
	[HideInInspector]
	public  float maxPos = 0;
	[HideInInspector]
	public  float minPos = 0;
	[HideInInspector]
	public  float i = 0;
	[HideInInspector]
	public  float deltaXBefore;
	[HideInInspector]
	public  bool stunned = false;
	[HideInInspector]
	public BoxCollider col;
	[HideInInspector]
	public float valorCol;
	[HideInInspector]
	public Vector2 offset;
	[HideInInspector]
	public float deltaX;
	[HideInInspector]
	public Shader flashShader;
	[HideInInspector]
	public Shader originalShader;
    
    public void Start()
	{
		//pegando a posição máxima
		maxPos = limiteMaxObj.position.x;
		minPos = limiteMinObj.position.x;
		
		//deletando o objeto
		Destroy(limiteMaxObj.gameObject);
		Destroy(limiteMinObj.gameObject);
		
		//pegando os shaders de alteração de cor
		flashShader = Shader.Find("GUI/Text Shader");
		originalShader = Shader.Find("Unlit/Transparent");
		renderer.material.shader = originalShader;
	}
	
	public void OnEnable()
	{
		// Shader is still null on the very first enable, since OnEnable runs before Start.
		if(originalShader != null)
		renderer.material.shader = originalShader;
		
		//numeros utilizado no looping
		i = 0; 
		
		//pegando o colisor do objeto
		col = (BoxCollider)GetComponent(typeof(BoxCollider));
		
		// Everything is reset here so a pooled or re-enabled needle restarts from the first frame
		// with a short collider.
		deltaX = 4;
		offset.x = 0;
		valorCol = 1;
		stunned = false;
		
		//ajustando o tamanho do colisor
		Vector3 sizeCol = col.size;
		sizeCol.y = 0.2f;
		col.size = sizeCol;
		
		//ajustando a posição do colisor
		Vector3 centroCol = col.center;
		centroCol.y = -0.4f;
		col.center = centroCol;
		
		//ajeitando o matrail da agulha
		renderer.material.SetTextureOffset("_MainTex", offset);
		
		//iniciando o ciclo da agulha
		StartCoroutine(Ciclo());
	}
	
	public IEnumerator Ciclo()
	{
		while(enabled)
		{
			yield return new WaitForSeconds(0.07f);
						
			// Direction flips only when moving outward past a limit, so an overshoot does not make
			// it flip back and forth every tick.
			if((deltaX > 0 && transform.position.x > maxPos) || (deltaX < 0 && transform.position.x < minPos))
			deltaX = -deltaX;
			
			// About 1/22 of the texture per tick: passing 0.46 switches the collider to shrinking,
			// reaching 0.96 wraps to frame zero and growing again.
			offset.x += 0.04545f;
			
			if(offset.x > 0.46f)
			valorCol = -1;
			
			if(offset.x >= 0.96f)
			{
				offset.x = 0;
				valorCol = 1;
			}
			
			//ajustando tamanho do colisor
			Vector3 sizeCol = col.size;
			sizeCol.y += 0.07f * valorCol;
			col.size = sizeCol;
			
			//ajustando a localização do colisor
			Vector3 centroCol = col.center;
			centroCol.y += 0.035f * valorCol;
			col.center = centroCol;
			
			// The animation and collider keep cycling while stunned only because this block yields
			// inside the loop; the offset is applied only after the stun ends.
			if(stunned) //esse if acontece quando batem a espada na agulha
			{
				deltaXBefore = deltaX;
				deltaX = 0;
				yield return new WaitForSeconds(1.2f);
				for(i = 0; i < 4; i++)
				{
					renderer.material.shader = flashShader;
					yield return new WaitForSeconds(0.1f);
					renderer.material.shader = originalShader;
					yield return new WaitForSeconds(0.1f);
				}
				// Restores the saved direction, so a flip pending at the limit is not lost.
				deltaX = deltaXBefore;
				stunned = false;
			}
			renderer.material.SetTextureOffset("_MainTex", offset);
		}
	}
	
	public void Update()
	{
		 //movendo o objeto para "direita"
		transform.position = new Vector3(transform.position.x + deltaX * Time.deltaTime,
		                                 transform.position.y, transform.position.z);
	}
	
	public void OnCollisionEnter(Collision hit) 
	{
		//se a bala encostar e estiver visivel pra camera e não estiver stunned será stunnado
		if(hit.gameObject.layer == 8 && renderer.isVisible && !stunned) 
		stunned = true;
	}
}
