using UnityEngine;

/// <summary>
/// Cycles the renderer's colour every frame while isWorking; LevelControl.TurnOffArrow stops it.
/// </summary>
public class ColorAnimate_magicSoda : MonoBehaviour
{
	public bool isWorking = true;
	public Color[] colors = {Color.red, Color.yellow, Color.white};
	int colorIndex;
	
	void Update()
	{
		if (isWorking == true)
		{
			colorIndex = (colorIndex + 1) % colors.Length;
			renderer.material.color = colors[colorIndex];
		}
	}
}
