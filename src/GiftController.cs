using UnityEngine;
using System.Collections.Generic;

public class GiftController : MonoBehaviour
{
	//This is the point amount for each bottle we touch
	public int pointValue;
	//To make sure the bottle has been pressed while In Shoot
	private bool inShoot;
	//Is this the main gift?
	public bool isGift;
	//To find out if is the first starter
	public bool StarterItem;
	
	public bool isCoffee; 
	
	public GameObject LevelControl; 
	

	//Declaring the speed value to be taken from level controller
	private float speed;
	
	private float normalSpeed;
	
	//Prefabs for interaction
	//Explosion prefab
	//Level win prefab
	public Transform successpack;
	public Transform explosion;
	
	//Gets the direction for moving along the mixer
	public string direction;
	
	//To Get the pointValue
	private NGUIProfit nguiprofitscript;
	
	//To control the level
	private LevelControl levelcontrolscript;
	
	//To get the gift-bonus object from the list
	public List<GameObject> giftPrefabList;

	//Floating text children
	public FloatingText floatingPrefab;


	// Use this for initialization
	// INITIATION
	void Start ()
	{	
		//Get the trigger events
		inShoot = false;


		//Get the Level Control script
		if(GameObject.Find("LevelControl") != null)
		{
			LevelControl = GameObject.Find("LevelControl");
			levelcontrolscript = LevelControl.GetComponent<LevelControl>();
		}

		if (StarterItem) 
		{
			direction = "Right";
		}
		
		//Get the speed value
		speed = levelcontrolscript.levelStartSpeed;

	}
	
	
	// Update is called once per frame
	// UPDATE
	void Update () 
	{	   
		//Get the speed value
		speed = levelcontrolscript.levelStartSpeed;    
		
		//We go trought the mixer
		if (direction == "Left")
		{
			transform.Translate(speed * Time.deltaTime, 0.0f, 0.0f);	
		}
		
		
		if (direction == "Right")
		{
			transform.Translate(-speed * Time.deltaTime, 0.0f, 0.0f);
		}
		
		
		if (direction == "Down")
		{
			transform.Translate(0.0f, 0.0f, speed * Time.deltaTime);
		}
		
		
		if (direction == "Up")
		{     
			transform.Translate(0.0f, 0.0f, -speed * Time.deltaTime);
		}
		
		
	}
	
	
	// this is the collider events
	// This controls the direction should he bottle go through the mixer
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "Right")
		{
			direction = "Right";
		}
		
		
		if(other.gameObject.name == "Left")
		{
			direction = "Left";
		}
		
		
		if(other.gameObject.name == "Down")
		{
			direction = "Down";
		}
		
		
		if(other.gameObject.name == "Up")
		{
			direction = "Up";
		}
		
		
		// Reaching any end or the hole counts as a lost item, and direction is reset to "Right"
		// before the item goes back to its pool so that reuse starts cleanly.
		if(other.gameObject.name == "EndRed" || other.gameObject.name == "EndYellow" ||
		   other.gameObject.name == "EndPink" || other.gameObject.name == "EndBrown" || 
		   other.gameObject.name == "EndBlue" || other.gameObject.name == "EndGreen" || 
		   other.gameObject.name == "Hole")
		{
			PoolManager.Pools["ExplosionPool"].Spawn(explosion, transform.position, transform.rotation);
			
			levelcontrolscript.GiftDestroyed();			
			
			direction = "Right";
			
			// Non-gift items belong to GiftPool and gifts to BottlesPool, so each must be
			// despawned into the pool it came from.
			if(!isGift)
				PoolManager.Pools["GiftPool"].Despawn(gameObject.transform);
			
			if(isGift)
				PoolManager.Pools["BottlesPool"].Despawn(gameObject.transform);  
				
		} 
	}
	
	// Functions
	
	
	void OnMouseDown ()
	{
		Transform splash = PoolManager.Pools["ExplosionPool"].Spawn(successpack, transform.position, transform.rotation);
		
		if(isGift)
		{
			GameObject rndGiftObj = giftPrefabList[Random.Range(0,giftPrefabList.Count)];
			
			Transform giftSplash = PoolManager.Pools["GiftPool"].Spawn(rndGiftObj.transform, transform.position, transform.rotation); 
			
			// The spawned bonus item carries on in the direction the tapped gift was moving.
			giftSplash.SendMessage("SetDirection", direction);
			
			if(floatingPrefab != null)
				FloatingText(rndGiftObj, splash); 
			
			
			direction = "Right";
			
			PoolManager.Pools["BottlesPool"].Despawn(gameObject.transform); 
			       
		}

		if(!isGift)
		{
			
			// A coffee tapped while coffee mode is already on is scored like a normal item.
			if(isCoffee && !levelcontrolscript.coffeeMode)
			{
				if(floatingPrefab != null)
					FloatingText(gameObject, splash);
					
				levelcontrolscript.ActivateCoffeeMode(); 
				levelcontrolscript.GiftDestroyed(); 
			}
			else
			{
				if(floatingPrefab != null)
					FloatingText(gameObject, splash);
					
				levelcontrolscript.GiftDestroyed();
			}

			direction = "Right"; 
			
			PoolManager.Pools["GiftPool"].Despawn(gameObject.transform); 
		}

		// pointValue is added for every tap, whatever kind of item was tapped.
		GameManager.Instance.Money += pointValue;
	}

	
	void FloatingText(GameObject go, Transform splash)
	{
		FloatingText obj = Instantiate(floatingPrefab) as FloatingText;
		
		Vector3 scale = obj.transform.localScale;
		
		obj.SpawnAt(go, scale, splash);
		
		string prettyVal = "+" + pointValue.ToString();
		
		obj.Init(prettyVal, Color.red, go);
		
		TweenPosition tween = obj.TweenPosition;
		tween.duration = 2f;
		tween.from = Vector3.zero;
		tween.to = Vector3.up * 3f;
		
	}

	
	void SendDown()
	{
		
	}

	
	void SetDirection(string oldDirection)
	{
		direction = oldDirection;
	}
}
