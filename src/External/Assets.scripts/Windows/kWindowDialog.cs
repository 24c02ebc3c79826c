using System;
using UnityEngine;

// A dialog: a text and one button, which closes it and does the dialog's action.
public class kWindowDialog : kCustomWindow
{
	public string text;
	public string buttonText;
	public Action onButtonClick;

	protected override void Content(bool isRTL, Event e)
	{
		GUILayout.Label(text, "Dialog Label");
		if (GUILayout.Button(buttonText, "Dialog Button"))
		{
			Hide();
			onButtonClick();
		}
	}
}
