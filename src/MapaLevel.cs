/*
 * Starts a level from the map. The first attack, extra-item or jump press while time runs at
 * normal speed plays a sound, mutes the music, removes the cursor and stops the camera. It shows
 * the borders after one second and loads levelName 1.8 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MapaLevel : MonoBehaviour
{
public string levelName;
public GameObject bordas;
[HideInInspector]
public GameObject cursor;
[HideInInspector]
public GameObject cameraorto;
[HideInInspector]
public bool ligou;
public virtual void Start()
{
cursor=GameObject.Find("Cursor");
cameraorto=GameObject.Find("CameraOrto");
}
public virtual void Update()
{
if(Time.timeScale!=1)
	return;
if(!ligou)
if(Input.GetKeyDown(Controles.atirar)||Input.GetKeyDown(Controles.itemExtra)||Input.GetKeyDown(Controles.pular)){
GameObject.Find("SoundEffect1").audio.Play();
StartCoroutine(LigarFase ());
}}
public virtual IEnumerator LigarFase()
{

GameObject.Find("Musica").audio.volume=0;
ligou=true;
Destroy(cursor);
((NewCameraMovement)cameraorto.GetComponent(typeof(NewCameraMovement))).enabled=false;
yield return new WaitForSeconds(1);
bordas.SetActive(true);
yield return new WaitForSeconds(1.8f);
Application.LoadLevel(levelName);

}
}
