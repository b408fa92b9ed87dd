/*
 * Plays the map animation before one of three final tower scenes, chosen by the static
 * numeroFaseFinal. Start resets shared run state, shows the portrait of the selected character and
 * starts one coroutine. Each coroutine shows the earlier path segments at once and waits for this
 * object's audio to finish. It then reveals its own segment dot by dot with a sound, and after two
 * seconds it loads its tower scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]
public class MapaFasesFinais : MonoBehaviour
{
public GameObject afonso, didi, beto;
public GameObject rostos;
[NonSerialized]
public static int numeroFaseFinal;
[HideInInspector]
public GameObject caminho;
[HideInInspector]
public int i;
public AudioClip som1;
public virtual void Start()
{
// Emptying the old lists before replacing them also empties them for any code that still holds
// those list objects.
while(ChangeCharacter.characterArray.Count>0)
ChangeCharacter.characterArray.RemoveAt(0);
while(ChangeCharacter.deadCharacterArray.Count>0)
ChangeCharacter.deadCharacterArray.RemoveAt(0);
RealCheckPoint.checkNumber=0;
RoboMontariaVazio.montou=false;
ChangeCharacter.characterArray=new List<GameObject>();
ChangeCharacter.deadCharacterArray=new List<GameObject>();
AimControl.sinal=0;

if(CharacterStats.firstNumber==0)
afonso.renderer.enabled=true;
if(CharacterStats.firstNumber==1)
didi.renderer.enabled=true;
if(CharacterStats.firstNumber==2)
beto.renderer.enabled=true;

// A value other than 0, 1 or 2 starts no coroutine, so the scene stays on the map.
if(numeroFaseFinal==0)
StartCoroutine(primeiraFase ());
if(numeroFaseFinal==1)
StartCoroutine(segundaFase ());
if(numeroFaseFinal==2)
StartCoroutine(terceiraFase ());
}
public virtual IEnumerator primeiraFase()
{
ElevadorFaseFinal.cutsceneFinalBoss=false;
caminho=GameObject.Find("Caminho1");
i=0;
while(audio.isPlaying)
yield return new WaitForSeconds(0.2f);
while(i<4){
yield return new WaitForSeconds(0.15f);
caminho.transform.GetChild(i).renderer.enabled=true;
audio.PlayOneShot(som1);
i++;}
yield return new WaitForSeconds(2);
Application.LoadLevel("Torre1");
}
public virtual IEnumerator segundaFase()
{
Vector3 posicaoRostos = rostos.transform.position;
posicaoRostos.x = -1.2f;
rostos.transform.position = posicaoRostos;
i=0;
caminho=GameObject.Find("Caminho1");
for(;i<4;i++)
caminho.transform.GetChild(i).renderer.enabled=true;

caminho=GameObject.Find("Caminho2");
i=0;
while(audio.isPlaying)
yield return new WaitForSeconds(0.2f);
// Seven dots at 0.15 seconds each take about 1.05 seconds, then the two-second wait runs before
// Torre2 loads.
while(i<7){
yield return new WaitForSeconds(0.15f);
caminho.transform.GetChild(i).renderer.enabled=true;
audio.PlayOneShot(som1);
i++;}

yield return new WaitForSeconds(2);
Application.LoadLevel("Torre2");
}
public virtual IEnumerator terceiraFase()
{
Vector3 posicaoRostos = rostos.transform.position;
posicaoRostos.x = 2.5f;
rostos.transform.position = posicaoRostos;
posicaoRostos = rostos.transform.position;
posicaoRostos.y = 3;
rostos.transform.position = posicaoRostos;
i=0;
caminho=GameObject.Find("Caminho1");
for(;i<4;i++)
caminho.transform.GetChild(i).renderer.enabled=true;
i=0;
caminho=GameObject.Find("Caminho2");
for(;i<7;i++)
caminho.transform.GetChild(i).renderer.enabled=true;

caminho=GameObject.Find("Caminho3");
i=0;
while(audio.isPlaying)
yield return new WaitForSeconds(0.2f);
while(i<3){
yield return new WaitForSeconds(0.15f);
caminho.transform.GetChild(i).renderer.enabled=true;
audio.PlayOneShot(som1);
i++;}
yield return new WaitForSeconds(2);
Application.LoadLevel("Torre3");
}
}
