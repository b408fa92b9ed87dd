/*
 * Builds a tiled platform in the editor from this object's scale. Update snaps scale and position
 * to the grid on every frame and treats gerar and automatizar as one-shot buttons. funAutomatico
 * fills the nine tile slots from scene objects named nomeAutomatico plus 1 to 9. funGerador clones
 * this object as a parent with a hidden renderer and places one tile per grid cell under it.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class geradorTiles : MonoBehaviour
{
	public bool gerar;
	
	[HideInInspector]
	public GameObject novaPlataforma;
	
	[HideInInspector]
	public GameObject tileEscolhido;
	
	[HideInInspector]
	public GameObject tileAtual;
	
	public GameObject tileEsquerdaInferior;
	public GameObject tileCentroInferior;
	public GameObject tileDireitaInferior;

	public GameObject tileEsquerda;
	public GameObject tileCentro;
	public GameObject tileDireita;
	
	public GameObject tileEsquerdaSuperior;
	public GameObject tileCentroSuperior;
	public GameObject tileDireitaSuperior;
	
	public string nomeAutomatico;
	
	public bool automatizar;
	
	public bool semCollider;
	
	[HideInInspector]
	public int maxX;
	[HideInInspector]
	public int maxY;
	[HideInInspector]
	public int posX;
	[HideInInspector]
	public int posY;
	
	/// <summary>
	/// Clears both flags each time the component is enabled, so a box left checked does not fire
	/// again.
	/// </summary>
	public virtual void OnEnable()
	{
		gerar = false;
		automatizar = false;
	}

	public virtual void Update ()
	{
		// Scale is floored to whole numbers so the platform holds whole tiles; 3.7 becomes 3.
		Vector3 escala = transform.localScale;
		escala.y = Mathf.FloorToInt(transform.localScale.y);
		transform.localScale = escala;
		
		escala = transform.localScale;
		escala.x = Mathf.FloorToInt(transform.localScale.x);
		transform.localScale = escala;
		
		Vector3 posicao = transform.position;
		posicao.x = Mathf.FloorToInt(transform.position.x);
		transform.position = posicao;
		
		// Even sizes get a half-unit offset so tile centres fall on whole numbers. A width of 4 at
		// x 2 moves to 2.5, and the tiles then sit at x 1 to 4. A width of 3 stays centred and its
		// tiles sit at 1 to 3.
		if(transform.localScale.x % 2 == 0)
		{
			posicao = transform.position;
			posicao.x += 0.5f;
			transform.position = posicao;
		}
		
		posicao = transform.position;
		posicao.y = Mathf.FloorToInt(transform.position.y);
		transform.position = posicao;
		
		if(transform.localScale.y % 2 == 0)
		{
			posicao = transform.position;
			posicao.y += 0.5f;
			transform.position = posicao;
		}
		
		// The checkbox works as a button: it is cleared first and the build runs once.
		if(gerar)
		{
			gerar = false;
			funGerador();
		}
		
		if(automatizar)
		{
			automatizar = false;
			funAutomatico();
		}
	}
	
	public virtual void funAutomatico()
	{
		// Pieces are numbered like a keypad: 1 to 3 are the bottom row, 4 to 6 the middle row and
		// 7 to 9 the top row, each left to right. A name that is not found leaves that slot null.
		tileEsquerdaInferior = GameObject.Find(nomeAutomatico + "1");
		tileCentroInferior = GameObject.Find(nomeAutomatico + "2");
		tileDireitaInferior = GameObject.Find(nomeAutomatico + "3");
		
		tileEsquerda = GameObject.Find(nomeAutomatico + "4");
		tileCentro = GameObject.Find(nomeAutomatico + "5");
		tileDireita = GameObject.Find(nomeAutomatico + "6");
		
		tileEsquerdaSuperior = GameObject.Find(nomeAutomatico + "7");
		tileCentroSuperior = GameObject.Find(nomeAutomatico + "8");
		tileDireitaSuperior = GameObject.Find(nomeAutomatico + "9");
	}
	
	public virtual void funGerador()
	{
		maxX = (int)transform.localScale.x;
		// Height is stored as a negative number because rows count downward from 0. A height of 3
		// gives maxY -3 and rows 0, -1 and -2.
		maxY = (int)(-transform.localScale.y);
		
		// The clone of this object becomes the platform parent. Its copy of this component is
		// removed, so the clone does not snap or build on its own in edit mode.
		novaPlataforma = (GameObject)Instantiate(gameObject, transform.position, transform.rotation);
		novaPlataforma.name = "Plataforma";
		
		DestroyImmediate(novaPlataforma.GetComponent(typeof(geradorTiles)));
		
		novaPlataforma.renderer.enabled = false;
		
		Vector3 tamanho = ((BoxCollider)novaPlataforma.GetComponent(typeof(BoxCollider))).size;
		tamanho.z = 30;
		((BoxCollider)novaPlataforma.GetComponent(typeof(BoxCollider))).size = tamanho;
		novaPlataforma.layer = 10;
		
		// With semCollider set, the parent keeps its collider but with it disabled.
		if(semCollider) ((BoxCollider)novaPlataforma.GetComponent(typeof(BoxCollider))).enabled = false;
		
		posX = 0;
		posY = 0;

		// Scans left to right, top to bottom, choosing corner, edge or centre tiles. Width 1
		// always takes the left column; a zero width or height builds no tiles.
		while(maxX > 0 && maxY < 0)
		{
			if(posX == 0)
			{
				if(posY == 0) tileEscolhido = tileEsquerdaSuperior;
				else
				{
					// maxY+1 is the bottom row index; for a height of 3 that is -2.
					if(posY == maxY+1) tileEscolhido = tileEsquerdaInferior;
					else tileEscolhido = tileEsquerda;
				}
			}
			else
			{
				if(posX == maxX-1)
				{
					if(posY == 0) tileEscolhido = tileDireitaSuperior;
					else
					{
						if(posY == maxY+1) tileEscolhido = tileDireitaInferior;
						else tileEscolhido = tileDireita;
					}
				}
				else
				{
					if(posY == 0) tileEscolhido = tileCentroSuperior;
					else
					{
						if(posY == maxY+1) tileEscolhido = tileCentroInferior;
						else tileEscolhido = tileCentro;
					}
				}
			}
			
			// A null slot leaves that cell empty, but the scan still moves on.
			if(tileEscolhido != null)
			{
				// Each tile is placed from the top-left corner, moved half a tile inward and then
				// offset by column and row. Width 3 and height 2 at (2, 0.5) give the corner (0.5,
				// 1.5), the first tile at (1, 1) and the last at (3, 0).
				tileAtual = (GameObject)Instantiate(tileEscolhido, (transform.position+(Vector3)new Vector2(-transform.localScale.x/2, transform.localScale.y/2))+(Vector3)new Vector2(0.5f, -0.5f)+(Vector3)new Vector2(posX, posY), Quaternion.Euler(Vector3.zero));
				tileAtual.transform.parent = novaPlataforma.transform;
				tileAtual.name = "( " + posX + "," + posY + " )";
			}
			
			posX +=1;
			// Passing the last column wraps back to column 0 and moves down one row.
			if(posX == maxX)
			{
				posX = 0;
				posY -=1;
			}
			
			// Stops once the scan passes the bottom row; a height of 3 ends when posY reaches -3.
			if(posY == maxY) break;
		}
		
		posX = 0;
		posY = 0;
	}
}
