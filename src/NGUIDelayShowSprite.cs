/*
 * Hides the sprite and blanks the label at start. After delaytime seconds (1.5 by default), it
 * fills the label with a fixed notice text and shows the sprite.
 */
using UnityEngine;
using System.Collections;

public class NGUIDelayShowSprite : MonoBehaviour {
	public GameObject delayedSprite;
	public UILabel delayedlabel;
	public float delaytime = 1.5f;
	
	void Start () 
	{
		NGUITools.SetActive(delayedSprite, false);
		delayedlabel.text = " ";
		StartCoroutine(ShowSpriteDelay());
	}
	
	IEnumerator ShowSpriteDelay()
	{
		 yield return new WaitForSeconds (delaytime);
		delayedlabel.text = "Copyright Example Games LLC. All Rights Reserved. Soda Star is a registered Trademark No unauthorized reproduction or distribution of this software is allowed without the written consent of Example Games LLc ";
		NGUITools.SetActive(delayedSprite, true);
	}
	void Update () {
	
	}
}
