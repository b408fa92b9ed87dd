/*
 * Scrolls a waterfall texture. On enable it tiles the texture to the object's integer scale. Then,
 * every tempo seconds while visible, it moves the vertical offset by 0.25.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class WaterFall : MonoBehaviour
{	
    [HideInInspector]
    public int scaleX;
    [HideInInspector]
    public int scaleY;
    [HideInInspector]
    public float offsetY;
    public float tempo;
    public virtual void  OnEnable (){
        // An unset tempo of 0 falls back to 0.3 s.
        if(tempo == 0)
            tempo = 0.3f;
        StartCoroutine(Cycle());
    }
    public virtual IEnumerator  Cycle (){
        // The scale is truncated, so an x scale of 2.7 tiles twice.
        scaleX = (int)transform.localScale.x;
        scaleY = (int)transform.localScale.y;
        renderer.material.mainTextureScale = new Vector2(scaleX, scaleY);
        // enabled is checked after each wait, so disabling the component ends this loop.
        while(enabled)
        {
            yield return new WaitForSeconds(tempo);
            if(renderer.isVisible)
            {
                offsetY += 0.25f;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(0, offsetY));
            }
        }
    }
}
