/*
 * Casts a ray from the main camera through the touch or mouse point and acts on the first food,
 * killer whale or uneaten fish among the hits. Food and fish only get beEat set here, and their
 * own Update then adds health and removes them. A whale hit costs 30 health at once. Each case
 * shows a coloured notice and a splash at the hit point.
 */
using UnityEngine;

/// <summary>
/// Handles a tap or click: feeds food that is in range and fish, and hurts on the killer whale.
/// </summary>
public class ClickInput : MonoBehaviour
{
	public AudioClip crySound;
	public AudioClip eatSound;

	bool pressed;

	// Use this for initialization
	void Start ()
	{

	}

	void OnEnable ()
	{
		pressed = false;
	}

	void OnDisable ()
	{
		pressed = false;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnPress ()
	{
		pressed = !pressed;

		Vector3 inputPos = Input.mousePosition;

		// A touch, when present, replaces the mouse position, and only the first touch is read.
		if (Input.touchCount > 0)
		{
			inputPos = new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0);
		}
		
		Ray ray = Camera.main.ScreenPointToRay(inputPos);
		RaycastHit[] hits = Physics.RaycastAll(ray);
		// Hits come in no guaranteed order, and each branch that handles a target ends the loop,
		// so one press acts on at most one object.
		for (int i = 0; i < hits.Length; i++)
		{
			//food
			Food food = hits[i].transform.gameObject.GetComponent<Food>();

			if(food!=null)
			{
				if(food.inRange&&!food.beEat)
				{
				   food.beEat = true;
				   Player.instance.Notice("[00ff00]Oh,Yeah!I love the food!");
				   NGUITools.PlaySound(eatSound);
				   //load effect
				   GameObject splash = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPool(null,"s","Prefabs/Splash",false);
				   splash.transform.position = hits[i].point;
				}
				else if(!food.beEat)
				{
					Player.instance.Notice("[ffff00]Patience!Out of range!");
					//load effect
					GameObject splash = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPool(null,"s","Prefabs/Splash",false);
					splash.transform.position = hits[i].point;
				}

				// Any food hit ends the loop, even one already eaten, so objects behind it are not
				// checked.
				break;
			}


			//shark
			Shark shark = hits[i].transform.gameObject.GetComponent<Shark>();

			if(shark!=null)
			{				
				Player.instance.AddHP(-30);
			    NGUITools.PlaySound(crySound);
				Player.instance.Notice("[ff0000]Oh,No!Donot touch the Killer Whale!");

				//load effect
				GameObject splashDamage = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPool(null,"s","Prefabs/Splash",false);
				splashDamage.transform.position = hits[i].point;

				break;
			}

			//fish
			Fish fish = hits[i].transform.gameObject.GetComponent<Fish>();
			
			// An already eaten fish does not end the loop, so later hits can still be handled.
			if(fish!=null && !fish.beEat)
			{		
			   fish.beEat = true;
				// With the default addHP of 10, this and the 3 that Fish.Update adds on removal
				// give 13 in total.
				Player.instance.AddHP(fish.addHP);
				NGUITools.PlaySound(eatSound);
				Player.instance.Notice("[00ff00]Oh,Yeah!I love the fish!");

				//load effect
				GameObject splash = ObjPoolManager.mSingleInstance.CreateGameObjectFromPrefabNoPool(null,"s","Prefabs/Splash",false);
				splash.transform.position = hits[i].point;

				break;
			}
		}
	}
}
