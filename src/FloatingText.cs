using UnityEngine;

/// <summary>
/// The "+N" that rises over a tapped item. It sits on the item's splash, so its TweenPosition
/// moves it up from the item, and it goes when the splash goes back to its pool.
/// </summary>
public class FloatingText : MonoBehaviour
{
	public TweenPosition TweenPosition
	{
		get { return GetComponent<TweenPosition>(); }
	}
	
	public void SpawnAt(GameObject item, Vector3 scale, Transform splash)
	{
		transform.parent = splash;
		transform.position = item.transform.position;
		transform.localScale = scale;
	}
	
	public void Init(string text, Color color, GameObject item)
	{
		UILabel label = GetComponent<UILabel>();
		label.text = text;
		label.color = color;
	}
	
	void OnDisable()
	{
		Destroy(gameObject);
	}
}
