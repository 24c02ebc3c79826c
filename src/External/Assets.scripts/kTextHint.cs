/*
 * A window that, after the base Show or Hide changes enabled, broadcasts OnHintShow or OnHintHide.
 */
using UnityEngine;

public class kTextHint : kCustomWindow
{
	public override void Show()
	{
		base.Show();
		k.events.Broadcast("OnHintShow", new object[0]);
	}

	public override void Hide()
	{
		base.Hide();
		k.events.Broadcast("OnHintHide", new object[0]);
	}

	public bool IsTouchOverTextHint()
	{
		return enabled && IsTouchOverWindow();
	}
}
