// Replacement for NGUI: the widgets, NGUITools.SetActive and TweenPosition that the scripts use,
// doing their real work in small. Nothing is drawn; the host shows what the widgets hold.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public void MarkAsChanged() { }
	public void MakePixelPerfect() { }
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}

/// <summary>
/// Moves its transform's localPosition from "from" to "to" over "duration" seconds once it runs.
/// </summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	float startTime;

	void Start()
	{
		startTime = Time.time;
	}

	void Update()
	{
		float factor = duration > 0f ? Mathf.Clamp01((Time.time - startTime) / duration) : 1f;
		transform.localPosition = from + (to - from) * factor;
	}
}
