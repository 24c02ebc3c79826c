/*
 * Holds the current control button, whose style is None or NarrAnim, for other scripts to read
 * through GetCurrentButton.
 */
using System;
using UnityEngine;

public enum ControlButtonStyle
{
	None,
	NarrAnim
}

[Serializable]
public class ControlButton
{
	public ControlButtonStyle style;
}

public class kControlButtons : MonoBehaviour
{
	public ControlButton currentButton;

	public ControlButton GetCurrentButton()
	{
		return currentButton;
	}
}
