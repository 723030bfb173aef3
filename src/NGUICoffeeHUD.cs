/*
 * Shows the coffee HUD sprite only while the LevelControl object's coffeeMode is on, checking
 * every frame. It finds that object by its scene name in Start.
 */
using UnityEngine;

public class NGUICoffeeHUD : MonoBehaviour
{
	
	public GameObject coffeeUISprite;
	GameObject LevelControl;
	LevelControl levelcontrolscript;

	void Start () 
	{
		if(GameObject.Find("LevelControl") != null)
		{
			LevelControl = GameObject.Find("LevelControl");
			levelcontrolscript = LevelControl.GetComponent<LevelControl>();
		}
		
		if(GameObject.Find("Sprite (hud_coffee)") != null)
		{
			coffeeUISprite = GameObject.Find("Sprite (hud_coffee)");
			
		}
		
		NGUITools.SetActive(coffeeUISprite, true);
	}
	
	void Update ()
	{
		if (levelcontrolscript.coffeeMode == true)
		{
			NGUITools.SetActive(coffeeUISprite, true);
		}
		
		else
		{
			NGUITools.SetActive(coffeeUISprite, false);
		}
	}

}
