/*
 * Fades every child UIWidget's alpha from 1 to 0 over duration seconds, starting starttime seconds
 * after Start, in unscaled real time, then removes itself.
 */
using UnityEngine;

public class TweenFadeTrans : MonoBehaviour
{
	public float duration = 1f;	
	public float starttime = 1f;	
	float mStart;
	UIWidget[] mWidgets;
	
	void Start ()
	{
		mStart = Time.realtimeSinceStartup;
		mWidgets = GetComponentsInChildren<UIWidget>();
	}

	void Update ()
	{
		float val = duration > 0f ? (1f - Mathf.Clamp01((Time.realtimeSinceStartup - (mStart + starttime)) / duration)) : 0f;
		
		foreach (UIWidget w in mWidgets)
		{
			Color c = w.color;
			c.a = val;
			w.color = c;
		}
		
		if (val == 0f) Destroy(this);
	}
}
