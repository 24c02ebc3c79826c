using UnityEngine;

// The tool bar and the control bar: windows that the pointer can be over.
public class kBar : kCustomWindow
{
	public bool IsMouseOverBar()
	{
		return enabled && windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
	}

	public bool IsTouchOverBar()
	{
		return enabled && IsTouchOverWindow();
	}
}
