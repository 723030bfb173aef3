/*
 * Shows a stage select screen of nine slots from GameManager.Instance.levelStarsArray. Start first
 * hides all stars and locks every slot but the first, then UnlockLevels opens level buttons whose
 * previous level's ninth stage has three stars. ResetStars redraws the stage buttons for
 * currentlevel from star counts 0 to 3, and Update recolours the buttons every frame. Every array
 * needs at least nine entries.
 */
using UnityEngine;

public class NGUIStagesDisplay : MonoBehaviour
{
	public GameObject[] starsSpriteFirst;
	public GameObject[] starsSpriteSecond;
	public GameObject[] starsSpriteThird;
	public GameObject[] locksSprite;
	public GameObject[] levellocksSprite;
	public GameObject[] numbersSprite;
	public GameObject[] buttonObjects;
	public GameObject[] levelbuttonObjects;
	public UISprite[] buttonBGSprite;
	public UILabel[] unlockedLabels;
	public GameObject[] newLabel;
	public Color[] buttonBGColor;
	Color newcolor;
	
	void Start ()
	{
		// Slot 0 is always playable; every other slot starts locked until UnlockLevels or
		// ResetStars opens it.
		for (int x = 0; x < 9; x++)
		{
			NGUITools.SetActive (starsSpriteFirst[x], false);
			NGUITools.SetActive (starsSpriteSecond[x], false);
			NGUITools.SetActive (starsSpriteThird[x], false);
			NGUITools.SetActive (newLabel[x], false);
			
			if (x == 0)
			{
				buttonObjects[x].collider.enabled = true;
				levelbuttonObjects[x].collider.enabled = true;
				unlockedLabels[x].text = "Available";
				unlockedLabels[x].color = Color.yellow;
				NGUITools.SetActive (newLabel[x], true);
				NGUITools.SetActive (newLabel[x], false);
			}
			
			else
			{
				NGUITools.SetActive (locksSprite[x], true);
				NGUITools.SetActive (numbersSprite[x], false);
				buttonObjects[x].collider.enabled = false;
				NGUITools.SetActive (levellocksSprite[x], true);
				levelbuttonObjects[x].collider.enabled = false;
				unlockedLabels[x].text = "Locked";
				unlockedLabels[x].color = Color.red;
			}
		}
		
		// Runs after the lock-down loop so the unlocks it makes are not overwritten.
		UnlockLevels();
	}
	
	void UnlockLevels ()
	{
		for (int x = 0; x < 9; x++)
		{
			// Column 8 is the last stage of level x; three stars there unlocks level x+1, e.g.
			// levelStarsArray[2,8] == 3 enables level button 3.
			if (GameManager.Instance.levelStarsArray[x, 8] == 3)
			{
				// Level 8 has no successor, and x+1 would index past the nine slots.
				if (x == 8)
				{
					continue;
				}
				levelbuttonObjects[x+1].collider.enabled = true;
				NGUITools.SetActive (levellocksSprite[0], false);
				NGUITools.SetActive (levellocksSprite[x+1], false);
				unlockedLabels[x+1].text = "Available";
				unlockedLabels[x+1].color = Color.yellow;
			}			
		}		
	}
	
	public void ChangeButtonColor ()
	{
		for (int x = 0; x < 9; x++)
		{
			newcolor = buttonBGColor[GameManager.Instance.currentlevel];
			// new Color(r, g, b) sets alpha to 1, so any alpha stored in buttonBGColor is dropped.
			buttonBGSprite[x].color = new Color (newcolor.r, newcolor.g, newcolor.b);
		}
	}
	
	/// <summary>
	/// Reads row currentlevel of levelStarsArray, one star count per stage, in four passes for
	/// counts 0, 1, 2 and 3.
	/// </summary>
	public void ResetStars ()
	{
		for (int x = 0; x < 9; x++)
		{
			if (GameManager.Instance.levelStarsArray[GameManager.Instance.currentlevel, x] == 0 )
			{
				NGUITools.SetActive (starsSpriteFirst[x], false);
				NGUITools.SetActive (starsSpriteSecond[x], false);
				NGUITools.SetActive (starsSpriteThird[x], false);
				if (x == 0)
				{
					buttonObjects[x].collider.enabled = true;
				}
				
				
				else
				{
					NGUITools.SetActive (locksSprite[x], true);
					NGUITools.SetActive (numbersSprite[x], false);
					buttonObjects[x].collider.enabled = false;
				}
			}
		}
		
		for (int y = 0; y < 9; y++)
		{
			if (GameManager.Instance.levelStarsArray[GameManager.Instance.currentlevel, y] == 1 )
			{
				NGUITools.SetActive (starsSpriteFirst [y], true);
				NGUITools.SetActive (starsSpriteSecond [y], false);
				NGUITools.SetActive (starsSpriteThird [y], false);
			}
		}
		
		for (int y = 0; y < 9; y++)
		{
			if (GameManager.Instance.levelStarsArray[GameManager.Instance.currentlevel, y] == 2 )
			{
				NGUITools.SetActive (starsSpriteFirst [y], true);
				NGUITools.SetActive (starsSpriteSecond [y], true);
				NGUITools.SetActive (starsSpriteThird [y], false);
			}
		}
		
		for (int y = 0; y < 9; y++)
		{
			// Three stars also unlocks stage y+1; this pass runs last, so it overrides the lock
			// the zero-star pass put on that stage.
			if (GameManager.Instance.levelStarsArray[GameManager.Instance.currentlevel, y] == 3 )
			{
				NGUITools.SetActive (starsSpriteFirst[y], true);
				NGUITools.SetActive (starsSpriteSecond[y], true);
				NGUITools.SetActive (starsSpriteThird[y], true);
				if (y == 0)
				{
				NGUITools.SetActive (locksSprite[y], false);
				NGUITools.SetActive (locksSprite[y+1], false);
				NGUITools.SetActive (numbersSprite[y], true);
				NGUITools.SetActive (numbersSprite[y+1], true);
				buttonObjects[y+1].collider.enabled = true;
				}
				
				
				else
				{
					// Stage 8 has no next stage to unlock.
					if (y == 8)
					{
						continue;
					}
					NGUITools.SetActive (locksSprite[y+1], false);
					NGUITools.SetActive (numbersSprite[y+1], true);
					buttonObjects[y+1].collider.enabled = true;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Recolouring every frame makes a change of currentlevel show without an explicit call.
	/// </summary>
	void Update ()
	{
		ChangeButtonColor();
	}
}
