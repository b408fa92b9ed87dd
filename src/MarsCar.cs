/*
 * Drives a car sideways while it is on screen. On becoming visible, LookPlayer points it toward
 * the player at speed 2. Every half second after that, a car with a child keeps moving at speed 1
 * and flips to match the player's facing. Each frame, Update probes ahead and stops the car at a
 * drop or a near wall.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MarsCar : MonoBehaviour
{
[HideInInspector]
public GameObject player;
[HideInInspector]
public Ray ray;
[HideInInspector]
public RaycastHit hit;
[HideInInspector]
public float deltaX;
public float velocidade;
public LayerMask collisionMask;
[HideInInspector]
public float gravidade;
public virtual void OnBecameVisible()
{
// Casting along minus the y scale makes the ground probe point down for an upright car and up for
// one flipped vertically. With y scale 1, it is -1.
gravidade = -transform.localScale.y;
StartCoroutine(LookPlayer ());
}
public virtual void OnBecameInvisible()
{
// deltaX of zero stops all movement and probing in Update until seen again; the LookPlayer
// chain stops too, and OnBecameVisible starts a new one.
deltaX=0;
StopAllCoroutines();
}
public virtual void Update()
{

if(deltaX!=0){

ray =new Ray(transform.position+ (Vector3)new Vector2(Mathf.Sign(deltaX)*1.5f,0) ,new Vector2(0,gravidade));
Debug.DrawRay(ray.origin,ray.direction);
if(Physics.Raycast(ray,out hit,Mathf.Infinity,(int)collisionMask)){
	// The drop probe starts 1.5 units ahead, and ground farther than 1.7 counts as an edge unless
	// it is tagged Hole. A ray that hits nothing leaves the car moving.
	if(hit.distance>1.7f&&hit.transform.gameObject.tag!="Hole"){
	// Only a car without a child turns around here. One with a child just stops until LookPlayer
	// sets deltaX again.
	if(transform.childCount==0){
		Vector3 escala=transform.localScale;
		escala.x=-transform.localScale.x;
		transform.localScale=escala;
	}
	deltaX=0;
}}
ray =new Ray(transform.position+ (Vector3)new Vector2(0,gravidade/4),new Vector2(deltaX,0));
Debug.DrawRay(ray.origin,ray.direction);
if(Physics.Raycast(ray,out hit,Mathf.Infinity,(int)collisionMask)){

	if(hit.distance<2){
	if(transform.childCount==0){
		Vector3 escala=transform.localScale;
		escala.x=-transform.localScale.x;
		transform.localScale=escala;
	}
	deltaX=0;
}}
Vector3 posicao=transform.position;
posicao.x+=deltaX*velocidade*Time.deltaTime;
transform.position=posicao;
}
}
public virtual IEnumerator LookPlayer()
{
if(GameObject.FindWithTag("Player")!=null){
deltaX=-2;
Vector3 escala=transform.localScale;
escala.x=Mathf.Abs(transform.localScale.x);
transform.localScale=escala;
if(GameObject.FindWithTag("Player").transform.position.x>transform.position.x){
deltaX=2;
escala=transform.localScale;
escala.x=-Mathf.Abs(transform.localScale.x);
transform.localScale=escala;
}
}
while(renderer.isVisible){
if(transform.childCount>0){
if(GameObject.FindWithTag("Player")!=null){
// deltaX takes the opposite sign of the x scale, as at the start, where moving right at 2 came
// with a negative x scale.
deltaX=-Mathf.Sign(transform.localScale.x);
player= GameObject.FindWithTag("Player");
if(-Mathf.Sign(player.transform.localScale.z)!=Mathf.Sign(transform.localScale.x)){
	Vector3 escalaFilho=transform.GetChild(0).transform.localScale;
	escalaFilho.x=-transform.GetChild(0).transform.localScale.x;
	transform.GetChild(0).transform.localScale=escalaFilho;
	Vector3 posicaoFilho=transform.GetChild(0).transform.localPosition;
	posicaoFilho.x=-transform.GetChild(0).transform.localPosition.x;
	transform.GetChild(0).transform.localPosition=posicaoFilho;
	Vector3 escalaCarro=transform.localScale;
	escalaCarro.x=-transform.localScale.x;
	transform.localScale=escalaCarro;
	deltaX=-deltaX;
}}}
yield return new WaitForSeconds(0.5f);}
yield return new WaitForSeconds(0.5f);
// Reached only if the loop ends without OnBecameInvisible, which stops this chain as the car
// leaves view; the car then looks for the player again.
StartCoroutine(LookPlayer());

}
}
