/*
 * Shows a dialogue box that, unless posisaoLivre is set, is pinned under the orthographic camera.
 * After 0.4 s it enables its MoveUntil and 0.8 s later starts typing texto character by character
 * into the TextMesh of its second child. While it types, Update slides the HUD Direita object
 * (when found) toward y -5. When the text ends the box waits, enables Move, activates nextText,
 * sets the HUD target back to 0 and destroys itself a second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TextBox : MonoBehaviour
{
    public bool posisaoLivre;
    public bool linhaExtra;
    public float tempoExtraPaginas;
    public string texto;

    [HideInInspector] public GameObject textObj;
    [HideInInspector] public string textoAtual;
    [HideInInspector] public int i;

    public bool trailerBooleana;
    public float tempoExtraEntreCaracteres;
    [HideInInspector] public float lineEnd;
    [HideInInspector] public Transform hudDireita;
    public GameObject nextText;

    public float hudDireitaPos;

    #region Metodos
    // Use this for initialization
    public virtual IEnumerator  Start () 
	{
        if (GameObject.Find("HUD Direita") != null)
            hudDireita = GameObject.Find("HUD Direita").transform;

        hudDireitaPos = -5;
        // These two objects type with no extra delay, so each character takes exactly 0.02 s.
        if (this.gameObject.name == "SoniaTalkVida" || this.gameObject.name == "SoniaTalkArma")
            tempoExtraEntreCaracteres = 0;


        if (!posisaoLivre)
        {
            transform.parent = GameObject.Find("CameraOrto").transform;
            Vector3 escalaText = transform.localScale;

            // A negative x scale would mirror the text, so only its sign is dropped.
            escalaText.x = Mathf.Abs(escalaText.x);

            transform.localScale = escalaText;

            transform.localPosition = new Vector3(0, -8.5f, transform.localPosition.z);

        }

		yield return new WaitForSeconds(0.4f);

        GetComponent<MoveUntil>().enabled = true;

        yield return new WaitForSeconds(0.8f);

		StartCoroutine(Text());
		
	}
	
	// Update is called once per frame
    public virtual void Update()
    {
        if (hudDireita != null)
        {
            Vector3 hudPosition = hudDireita.transform.localPosition;

            // At 6 units per second the HUD needs about 0.83 s to travel from -5 back to 0, so it
            // arrives within the 1 s wait before the box is destroyed.
            hudPosition.y = Mathf.MoveTowards(hudPosition.y, hudDireitaPos, 6 * Time.deltaTime);
            hudDireita.transform.localPosition = hudPosition;
        }
    }

    public virtual IEnumerator Text()
    {
        textObj = transform.GetChild(1).gameObject; //O 1 é por causa do filho do pai 0 que contém o text mesh
        
        i = 0;
        while (true)
        {
            // lineEnd is the running character index at which the current line stops: 29 more per
            // line, or 32 when trailerBooleana is set.
            lineEnd += 29;

            if (trailerBooleana)
            {
                transform.position = new Vector3(-1.25f, transform.position.y, transform.position.z);
                lineEnd += 3;
            }

            while (i < lineEnd)
            {
                // Ends the line early once every character is written; an empty texto stops here
                // at once, leaving only a newline.
                if (i > texto.Length - 1)
                {
                    break;
                }
                textObj.GetComponent<TextMesh>().text += texto[i];
                yield return new WaitForSeconds(0.02f + tempoExtraEntreCaracteres);
                i++;
            }
            textObj.GetComponent<TextMesh>().text += "\n";

            if (i > texto.Length - 1)
            {
                break;
            }

            // Page break: without linhaExtra, lineEnd reaches 58 after two 29-character lines and
            // the box is cleared; with it, the break waits for 87, which is three lines.
            if ((lineEnd % 58 == 0 && !linhaExtra) || (linhaExtra && lineEnd % 87 == 0))
            {
                yield return new WaitForSeconds(1.8f + tempoExtraPaginas);
                textObj.GetComponent<TextMesh>().text = string.Empty;
            }
        }

        yield return new WaitForSeconds(1.8f + tempoExtraPaginas);
        GetComponent<Move>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        if (nextText != null)
            nextText.SetActive(true);
        hudDireitaPos = 0;
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }

    #endregion
}
