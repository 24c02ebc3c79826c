using UnityEngine;

// A panel beside an EventGUI that lists one of its submenus.
public class EventGUIPanel : kWindow
{
	public int menuIndex = 0;
	public bool openPanelLeft = false;

	protected EventGUI eventGUI;

	public void InitPanel(EventGUI _eventGUI)
	{
		eventGUI = _eventGUI;
	}

	public override void Content(Rect rect, bool isRTL, Event e)
	{
		Vector2 contentSize = eventGUI.DrawMenuContent(menuIndex, rect, windowRect);
		ResizeToContentSize((int)contentSize.x, (int)contentSize.y);
	}
}
