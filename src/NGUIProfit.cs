/*
 * Each flag picks a GameManager or LevelControl value to write into the same label every frame. If
 * several flags are set, the last matching block in Update wins.
 */
using UnityEngine;

public class NGUIProfit : MonoBehaviour
{
	public UILabel label;
	public bool ItemsRemainText;
	public bool BottlesDestroyedText;
	public bool BottlesPackedText;
	public bool finalBottlesText;
	public bool CratesPackedText;
	public bool CoffeeTimerText;
	public bool BottlesDroppedText;
	public bool ProfitText;
	public bool EndProfitText;
	int moneytotal;
	
	GameObject LevelControl;
	LevelControl levelcontrolscript;
	
	void Start () 
	{
		label = GetComponent<UILabel>();
		
		if(GameObject.Find("LevelControl") != null)
		{
			LevelControl = GameObject.Find("LevelControl");
			levelcontrolscript = LevelControl.GetComponent<LevelControl>();
		}
	}
	
	void Update () 
	{
		if (ProfitText == true)
		{
			label.text = GameManager.Instance.Money.ToString();
		}
		if (EndProfitText == true)
		{
			// MoneyCounter is the float that LevelControl.ScoreCounter counts up; the cast drops
			// its fraction so the shown total climbs in whole steps.
			moneytotal = (int)GameManager.Instance.MoneyCounter;
			label.text = " " + moneytotal.ToString();
		}
		if (ItemsRemainText == true)
		{
			label.text = "Bottles Remain :" + GameManager.Instance.BottlesRemain.ToString();
		}
		if (BottlesDestroyedText == true)
		{
			label.text = "Bottles Destroyed :" + GameManager.Instance.BottlesDestroyed.ToString();
		}
		if ( BottlesPackedText == true)
		{
			label.text = "Bottles Packed :" + GameManager.Instance.BottlesPacked.ToString();
		}
		
		if (CratesPackedText == true)
		{
			label.text = GameManager.Instance.CratesPacked.ToString() + "  x";
		}
		
		if (finalBottlesText == true)
		{
			label.text = GameManager.Instance.BottlesPacked.ToString() + " / " + GameManager.Instance.totalBottles.ToString();
		}
		
		if (CoffeeTimerText == true)
		{
			if(levelcontrolscript.coffeeMode == true)
			{
				// Shows the fixed coffeeHold length while coffee mode is on, not the time left.
				label.text = " " +levelcontrolscript.coffeeHold.ToString();
			}
			
			else
			{
				label.text = " ";
			}
		}
		
		if (BottlesDroppedText == true)
		{
			label.text = "Bottles Dropped :" + GameManager.Instance.BottlesDropped.ToString();
		}
	}
}
