/*
 * Writes either the tutorial hint for the current stage or the one-based level and stage numbers
 * into its label every frame.
 */
using UnityEngine;

public class NGUICurrentLevel : MonoBehaviour {
	
	public UILabel label;
	public bool isTutorialText;
	
	int currentlevel;
	int currentstage;
	
	
	/// <summary>
	/// These strings are indexed by the one-based stage number set in Start, so stage index 0 shows
	/// the second entry.
	/// </summary>
	string[] tutorialString = {"Click those [f8e122]switches[-] to get the soda sorted in a box by [94df63]c[-][3f81cc]o[-][db2648]l[-][fff730]o[-][7c47c5]r[-]!", "Click those [f8e122]switches[-] to get the soda sorted in a box by [94df63]c[-][3f81cc]o[-][db2648]l[-][fff730]o[-][7c47c5]r[-]!", "Don't let our soda fall down a [000000]hole[-] !!!", "Click on [aa22f8]gifts[-] for special surprises.", "We need a [212358]coffee break[-]. Find a cup o' joe and take a rest!!!", "Sort some [e1f4ba]Magic Soda[-] in any crate for super soda!!!", "Watch out for [181924]bombs[-]! If they hit the crates we lose our soda!", "Click on [aa22f8]gifts[-] for special surprises.", "Full Crates multiply your[0dbd00] Points[-]!", "Difuse all the [181924]bombs[-] and keep our safety record entact.", "More soda means more [f8e122]switches[-]!!!", "More soda means more [f8e122]switches[-]!!!", "Click those [f8e122]switches[-] to get the soda all sorted out!"};

	void Start () 
	{
		label = GetComponent<UILabel>();
		
		// Converts the zero-based values to one-based numbers for display. For example, level 0
		// and stage 2 show "1 / 3".
		currentlevel = GameManager.Instance.currentlevel + 1;
		currentstage = GameManager.Instance.currentstage + 1;
	}
	
	void Update () 
	{
		if (isTutorialText == true)
		{
			label.text = tutorialString[currentstage];
		}
		
		else
		{
			label.text = currentlevel.ToString() + " / " + currentstage.ToString();
		}
	}
}
