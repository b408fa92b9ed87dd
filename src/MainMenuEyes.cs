/*
 * Every 0.2 seconds, hides each child of this object's transform, then turns on the eye sprite for
 * each menu object whose FlashRenderer is enabled. The loop never ends, so the eyes follow the
 * flashing entry for as long as this component runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenuEyes : MonoBehaviour
{
public GameObject BE, BM, BD, BE2, BM2, BD2, ME, MM, MD, CE, CM, CD;
[HideInInspector]
public int i;
public virtual IEnumerator Start()
{
while(true){
i=0; for (;i<transform.GetChildCount(); i++)
{
     transform.GetChild(i).renderer.enabled=false;
}
// Two entries share each bottom eye: BE and BE2 both light eyeBE, and likewise BM with BM2 and BD
// with BD2, so either one flashing shows the same sprite.
if(((FlashRenderer)BE.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeBE").renderer.enabled=true;
if(((FlashRenderer)BE2.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeBE").renderer.enabled=true;
if(((FlashRenderer)BM.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeBM").renderer.enabled=true;
if(((FlashRenderer)BM2.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeBM").renderer.enabled=true;
if(((FlashRenderer)BD.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeBD").renderer.enabled=true;
if(((FlashRenderer)BD2.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeBD").renderer.enabled=true;
if(((FlashRenderer)MD.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeMD").renderer.enabled=true;
if(((FlashRenderer)MM.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeMM").renderer.enabled=true;
if(((FlashRenderer)ME.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeME").renderer.enabled=true;
if(((FlashRenderer)CE.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeCE").renderer.enabled=true;
if(((FlashRenderer)CM.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeCM").renderer.enabled=true;
if(((FlashRenderer)CD.GetComponent(typeof(FlashRenderer))).enabled==true)
GameObject.Find("eyeCD").renderer.enabled=true;
yield return new WaitForSeconds(0.2f);
}
}
}
