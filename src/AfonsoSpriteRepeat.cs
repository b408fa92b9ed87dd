/*
 * Leaves tinted afterimages of the player's current sprite frame while Item Extra is held and the
 * player moves horizontally. Start finds the parent's PlayerController and this object's
 * SpriteAnimation. Each OnEnable starts a loop that checks every 0.3 seconds. While the condition
 * holds, the loop spawns a fastSprite copy every 0.15 seconds, giving it this sprite's material,
 * texture offset, a transparent shader and a greenish tint.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AfonsoSpriteRepeat : MonoBehaviour {
	[HideInInspector] public SpriteAnimation spriteAnim;
	[HideInInspector] public AimControl aimCon;
	[HideInInspector] public PlayerController playerCon;
	[HideInInspector] public GameObject atual;
	[HideInInspector] public float xOff;
	[HideInInspector] public float yOff;
	[HideInInspector] public Shader shaderParticle;
	
	public GameObject fastSprite;
	
	void Start () {
		shaderParticle=Shader.Find("Transparent/Diffuse");
		//pega a referencia dos mirar pro bracoCol
		aimCon=transform.parent.gameObject.GetComponent<AimControl>();
		playerCon=transform.parent.gameObject.GetComponent<PlayerController>();
		
		spriteAnim=GetComponent<SpriteAnimation>();
	}
	
	void OnEnable () {
		StartCoroutine(RepeatSprite());
	}
	
	IEnumerator RepeatSprite(){
		while(true){
			yield return new WaitForSeconds(0.3f);
			while(Input.GetButton("Item Extra") && playerCon.finalmovement.x!=0){
				xOff=spriteAnim.Xoffset;
				yOff=spriteAnim.Yoffset;
				atual=(GameObject)Instantiate(fastSprite,transform.position,Quaternion.Euler(Vector3.zero));
				// Parenting to the player's parent before copying localScale, then unparenting,
				// gives the copy the same world scale as this sibling sprite.
				atual.transform.parent=transform.parent;
				atual.transform.localScale=transform.localScale;
				atual.transform.parent=null;
				atual.renderer.material=renderer.material;
				atual.renderer.material.SetTextureOffset("_MainTex",new Vector2(xOff,yOff));
				atual.renderer.material.shader=shaderParticle;
				atual.renderer.material.color=new Color(0.8f,1,0.8f,0.8f);
				Vector3 posicaoAtual=atual.transform.position;
				posicaoAtual.z=atual.transform.position.z+0.3f;
				atual.transform.position=posicaoAtual;
				yield return new WaitForSeconds(0.15f);
			}
		}
	}
}
