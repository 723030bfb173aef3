/*
 * When CountStars is called, it sums the stars of stages 0 through 8 of the current level into the
 * label; each stage holds 0 to 3 stars as set by RunStars.
 */
using UnityEngine;

public class NGUICompletedLevels : MonoBehaviour {
	
	public UILabel label;
	
	int starscollected;
	
	void Start () 
	{
		label = GetComponent<UILabel>();
		
	}
	
	public void CountStars ()
	{
		starscollected = 0;
		
		for (int i = 0; i < 9; i++) 
		{
					starscollected = starscollected + GameManager.Instance.levelStarsArray[GameManager.Instance.currentlevel, i];
  		}
		

		
		label.text = starscollected.ToString() + " /  27 Stars";
	}
	
	void Update () 
	{
	
		
	}
}
