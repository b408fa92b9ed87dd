/*
 * Moves a highlight over a grid of menu entries, each a scene object named by the ToString text of
 * its grid coordinate. Update takes one step per press, clamps the coordinate, hides every arrow
 * in setas and calls Delay to show the chosen entry. A confirm key then activates that entry's
 * first child. Setting the static stopMoving freezes moving and confirming until OnEnable or Start
 * clears it.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
public AudioClip negative, menuSelect;
public GameObject sprite;
public Vector2 tamanhoMenu;
public Vector2 coordenadaInicialMenu;
public GameObject[] setas;
public bool ativarFlash;
public bool vertical, horizontal;
[System.NonSerialized]
public static bool stopMoving;
public float tempoDelay;
[HideInInspector]
public int tamanhoAnteriorX;
public int tamanhoAnteriorY;
[HideInInspector]
public int i;
[HideInInspector]
public Vector2 vetorMenu = Vector2.zero;
public bool apertou;

public virtual void SpriteChange()
{
sprite.SetActive(true);
GameObject.Find("Sprite1").renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0.75f));
GameObject.Find("Sprite2").renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0.75f));
GameObject.Find("Sprite3").renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0.75f));
}

public virtual void Start()
{
// vetorMenu is still zero here, so this hides the entry named for (0, 0) before the starting entry
// is shown.
GameObject.Find(vetorMenu.ToString()).renderer.enabled=false;
vetorMenu=coordenadaInicialMenu;
GameObject.Find(vetorMenu.ToString()).renderer.enabled=true;
stopMoving=false;
}
public virtual void OnEnable()
{
apertou=false;
stopMoving=false;
Debug.Log(vetorMenu.ToString());
GameObject.Find(vetorMenu.ToString()).renderer.enabled=true;
}
public virtual void Update()
{
if(!apertou&&!stopMoving){
// A held stick moves only one step: apertou is set on the first frame and cleared at the end of
// Update once every enabled axis reads zero.
if(Mathf.Abs(Input.GetAxis("Vertical"))!=0&&vertical||Mathf.Abs(Input.GetAxis("Horizontal"))!=0&&horizontal){
apertou=true;
tamanhoAnteriorX=(int)vetorMenu.x;
tamanhoAnteriorY=(int)vetorMenu.y;
if(horizontal)
vetorMenu.x+=Input.GetAxisRaw("Horizontal");
if(vertical)
vetorMenu.y+=Input.GetAxisRaw("Vertical");
// Each bound check clamps and returns before the arrows are redrawn. With tamanhoMenu.x of 2, a
// right press at x 2 gives 3, which is set back to 2, and the frame ends without the confirm
// check.
if(!(vetorMenu.x>=0)){
vetorMenu.x=0;
apertou=false;
return;
}if(!(vetorMenu.y>=0)){
vetorMenu.y=0;
apertou=false;
return;
}if(!(vetorMenu.x<=tamanhoMenu.x)){
vetorMenu.x=tamanhoMenu.x;
apertou=false;
return;
}if(!(vetorMenu.y<=tamanhoMenu.y)){
vetorMenu.y=tamanhoMenu.y;
apertou=false;
return;
}
i=0;while(i<setas.Length){
setas[i].renderer.enabled=false;
if(ativarFlash){
((FlashRenderer)setas[i].GetComponent(typeof(FlashRenderer))).enabled=false;
}
i++;}
Delay();
}}if(Input.GetKeyDown(Controles.pular)||Input.GetKeyDown(Controles.pausar)||Input.GetKeyDown(Controles.atirar)||Input.GetKeyDown("space")||Input.GetKeyDown("return")){
if(!stopMoving){
// An entry with no children can't be opened, so the negative clip plays and stopMoving stays
// unset.
if(GameObject.Find(vetorMenu.ToString()).transform.childCount==0){
	GameObject.Find("audio1").audio.PlayOneShot(negative);
	return;
}
stopMoving=true;
GameObject.Find(vetorMenu.ToString()).transform.GetChild(0).gameObject.SetActive(true);
}}
if(apertou)
	if((!vertical||Mathf.Abs(Input.GetAxis("Vertical"))==0)&&(!horizontal||Mathf.Abs(Input.GetAxis("Horizontal"))==0)){
	apertou=false;}
}
public virtual void Sound()
{
audio.Play();
}
public virtual void Delay()
{
if(tamanhoAnteriorX!=vetorMenu.x ||tamanhoAnteriorY!=vetorMenu.y)
GameObject.Find("audio1").audio.Play();
GameObject.Find(vetorMenu.ToString()).renderer.enabled=true;
if(ativarFlash){
((FlashRenderer)GameObject.Find(vetorMenu.ToString()).GetComponent(typeof(FlashRenderer))).enabled=true;
}
}
}
