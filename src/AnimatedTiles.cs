using UnityEngine;
using System.Collections;

/// <summary>
/// Animates a sprite sheet by moving the texture offset and scale over a grid of cells.
/// </summary>
public class AnimatedTiles : MonoBehaviour {
	
	public int colCount =  4;
	public int rowCount =  4;
	
	public int rowNumber = 0; //Zero Indexed
	public int colNumber = 0; //Zero Indexed
	public int totalCells = 4;
	public int fps = 10;
	public Vector2 offset;

	public int index;
	public float customTime;

	IEnumerator Start () {
		customTime = 0;
		// The renderer is switched on a moment after start, once Update has set the first frame.
		yield return new WaitForSeconds(0.05f);
		renderer.enabled = true;

	}
	
	void Update () {
		SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
	}
	
	public void SetSpriteAnimation(int colCount, int rowCount ,int rowNumber, int colNumber, int totalCells, int fps) {
		//Calculate index
		customTime += Time.deltaTime;
		
		// At 10 fps, 0.35 seconds gives cell 3, and 0.45 seconds with 4 cells wraps to cell 0.
		index = (int)(customTime * fps);
		//Loop
		index = index % totalCells;
		
		//Size of every cell
		
		var size = new Vector2(1.0f / colCount, 1.0f / rowCount);
		
		//Split into horizontal and vertical index
		var uIndex = index % colCount;
		// With 4 columns, index 5 gives column 1, row 1. Rows count downward from the top of the
		// texture.
		var vIndex = index / colCount;
		
		//Build offset
		//v coordinate is the bottom of the image in opengl so we need to invert.
		offset = new Vector2((uIndex+colNumber) * size.x, (1.0f - size.y) - (vIndex + rowNumber) * size.y);

		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
	}
}
