/*
 * Runs a shop item. Touching it parents a balloon menu to the player and enables buying, pushing
 * up starts the Buy coroutine, and leaving hides the balloon again. Buy first checks money. It
 * then either stacks a common item in CharacterStats, up to nine of one type, and swaps the HUD
 * icon, or applies a one-off upgrade, an extra life or a cooldown refill. Each purchase calls
 * Dinheiro to spawn floating price text under the money HUD, and the delay flag throttles repeats
 * while the input is held.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Loja : MonoBehaviour
{
	public string meuItem;
	public Transform balaoMenu;
	public int preco;
	public bool itemComum;
	[HideInInspector]
	public int i;
	[HideInInspector]
	public bool comprando, delay;
	public GameObject dinheiro;
	[HideInInspector]
	public GameObject dinheiroAtual;
	
	public virtual void OnCollisionEnter(Collision hit)
	{
		if(hit.gameObject.tag == "Player")
		{
			// The balloon sits 1.75 units above the player and follows it while parented; on exit
			// it is moved 30 units up and released.
			balaoMenu.position = hit.gameObject.transform.position + new Vector3(0,1.75f,0);
			balaoMenu.transform.parent = hit.gameObject.transform;
			comprando = true;
		}
	}

	public virtual void OnCollisionExit(Collision hit)
	{
		if(hit.gameObject.tag == "Player")
		{
			balaoMenu.position = hit.gameObject.transform.position + new Vector3(0,30,0);
			balaoMenu.transform.parent = null;
			comprando = false;
		}
	}
	
	public virtual void Update()
	{
		// Every path in Buy that waits sets delay before its first yield, so holding up does not
		// start a new purchase every frame.
		if(delay == false)
			if(comprando == true)
				if(Input.GetAxis("Vertical") > 0.6f)
					StartCoroutine(Buy());
	}
	
	public virtual IEnumerator Buy()
	{
		if(CharacterStats.dinheiro < preco)
		{
			audio.Play();
			delay = true;
			yield return new WaitForSeconds(0.5f);
			delay = false;
			//Nao tem dinheiro
			yield break;
		}
		if(itemComum == true)
		{
			//Se o item for diferente do que estava carregado antes, setar numero items para 0
			if(CharacterStats.numeroItems != 0 && CharacterStats.tipoItems != meuItem)
				CharacterStats.numeroItems = 0;
			
			//LotadoComprar ja comprado
			if(CharacterStats.numeroItems == 9)
			{
				audio.Play();
				delay = true;
				yield return new WaitForSeconds(0.5f);
				delay = false;
				yield break;
			}
			//Habilitar compra
			delay = true;
			CharacterStats.dinheiro = CharacterStats.dinheiro - preco;
			Dinheiro();
			
			// Hides the icon of the old type and later shows the new one, so a HUD object named
			// after each item type must exist.
			GameObject.Find(CharacterStats.tipoItems).renderer.enabled = false;
		
			CharacterStats.tipoItems = meuItem;
			CharacterStats.numeroItems++;
			
			Vector3 bombaPosition = GameObject.Find("BombaHUD").transform.localPosition;
			bombaPosition.x = 7.3f;
			GameObject.Find("BombaHUD").transform.localPosition = bombaPosition;
			
			Vector3 dinheiroPosition = GameObject.Find("Dinheiro").transform.localPosition;
			dinheiroPosition.x = 5;
			GameObject.Find("Dinheiro").transform.localPosition = dinheiroPosition;
			
			GameObject.Find(CharacterStats.tipoItems).renderer.enabled = true;
			
			yield return new WaitForSeconds(0.5f);
			delay = false;
		}
		else
		{
			if(meuItem == "Recarga1" || meuItem == "Recarga2")
			{
				//Atualizar dinheiro
				CharacterStats.dinheiro = CharacterStats.dinheiro - preco;
				Dinheiro();
				
				//Habilitar compra
				delay = true;
				CharacterStats.coolDown += 10;
				
				// Upgrades destroy this shop object, so the balloon is first raised 40 units and
				// unparented to keep it from staying attached to the player.
				Vector3 balaoPosition = balaoMenu.position;
				balaoPosition.y += 40;
				balaoMenu.position = balaoPosition;
				
				balaoMenu.transform.parent = null;
				comprando = false;
				Destroy(gameObject);
			}
			
			if(meuItem == "TiroNovo")
			{
				//Atualizar dinheiro
				CharacterStats.tiro = 1;
				CharacterStats.dinheiro = CharacterStats.dinheiro - preco;
				Dinheiro();
				
				Vector3 balaoPosition = balaoMenu.position;
				balaoPosition.y += 40;
				balaoMenu.position = balaoPosition;
				
				balaoMenu.transform.parent = null;
				Destroy(gameObject);
			}

			if(meuItem == "Defesa")
			{
				//Atualizar dinheiro
				CharacterStats.defesa = 1;
				CharacterStats.dinheiro = CharacterStats.dinheiro - preco;
				Dinheiro();
				
				GameObject.Find("DefesaBar").renderer.enabled = true;
				
				Vector3 balaoPosition = balaoMenu.position;
				balaoPosition.y += 40;
				balaoMenu.position = balaoPosition;
				
				balaoMenu.transform.parent = null;
				Destroy(gameObject);
			}

			if(meuItem == "VidaExtra")
			{
				//Maximo de vidas
				if(CharacterStats.lifes == 9)
				{
					audio.Play();
					delay = true;
					yield return new WaitForSeconds(0.5f);
					delay = false;
					yield break;
				}
				
				//Atualizar dinheiro
				CharacterStats.dinheiro = CharacterStats.dinheiro - preco;
				Dinheiro();
				
				//Habilitar compra
				delay = true;
				CharacterStats.lifes += 1;
				yield return new WaitForSeconds(0.5f);
				delay = false;
			}
		}
		
	} //IEnumerator Buy()
	public virtual void Dinheiro()
	{
		// A price of 50 shows -50 on the spawned text and on its first child, 0.5 units above the
		// money HUD.
		dinheiroAtual = (GameObject)Instantiate(dinheiro, GameObject.Find("Dinheiro").transform.position + (Vector3)new Vector2(0,0.5f), Quaternion.Euler(Vector3.zero));
		dinheiroAtual.GetComponent<TextMesh>().text = "-" + preco.ToString();
		dinheiroAtual.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = "-" + preco.ToString();
		dinheiroAtual.transform.parent = GameObject.Find("Dinheiro").transform;
	}
} // class Loja
