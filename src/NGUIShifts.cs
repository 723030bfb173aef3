/*
 * Shows shiftsclear plus one, read once in Start, so the label does not change during the scene.
 */
using UnityEngine;

public class NGUIShifts : MonoBehaviour {
	
	public UILabel label;
	
	int shiftsclear;
	
	void Start () 
	{
		label = GetComponent<UILabel>();
		
		shiftsclear = GameManager.Instance.shiftsclear + 1;
	}
	
	void Update () 
	{
			label.text = shiftsclear.ToString();
	}
}
