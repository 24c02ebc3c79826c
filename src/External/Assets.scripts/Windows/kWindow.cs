/*
 * Content draws the title as a header box in the Window Title Label style. When an icon type is
 * set, it draws the icon at the header's right edge, or its left edge in right-to-left layouts. It
 * then computes the content area below the header, inside the content style's padding, and passes
 * it to the Content(Rect, ...) overload. ResizeToContentSize works backwards from a measured
 * content size to the window size.
 */
using UnityEngine;

public enum WindowTitleAlign
{
	None,
	Center
}

public enum WindowIconType
{
	None,
	Eye
}

public enum WindowType
{
	None,
	Header,
	HeaderAndFooter,
	Quiz
}

public enum HorizontalAlign
{
	None,
	Left,
	Center,
	Right
}

public enum VerticalAlign
{
	None
}

// A window with a title and an icon above its content.
public class kWindow : kCustomWindow
{
	public WindowTitleAlign titleAlign = WindowTitleAlign.None;
	public WindowIconType iconType = WindowIconType.None;
	public WindowType windowType = WindowType.None;
	public HorizontalAlign horizontalAlign = HorizontalAlign.None;
	public VerticalAlign verticalAlign = VerticalAlign.None;
	public int minimumHeaderWidth = 0;

	protected override void Content(bool isRTL, Event e)
	{
		GUIStyle titleStyle = "Window Title Label";
		float headerHeight = titleStyle.CalcSize(new GUIContent(title)).y;
		GUI.Box(new Rect(0, 0, windowRect.width, headerHeight), title, titleStyle);
		if (iconType != WindowIconType.None)
		{
			GUIStyle iconStyle = GetCurrentIconStyle(isRTL);
			Vector2 iconSize = iconStyle.CalcSize(new GUIContent(string.Empty));
			GUI.Box(new Rect(isRTL ? 0 : windowRect.width - iconSize.x, 0, iconSize.x, iconSize.y), string.Empty, iconStyle);
		}
		RectOffset padding = GetCurrentContentStyle().padding;
		// Example: a 400×200 window with a 20-pixel header and padding of 10 on every side gives a
		// content rect at (10, 30), 380 wide and 160 high.
		contentRect = new Rect(padding.left, headerHeight + padding.top, windowRect.width - padding.horizontal, windowRect.height - headerHeight - padding.vertical);
		Content(contentRect, isRTL, e);
	}

	public virtual void Content(Rect rect, bool isRTL, Event e)
	{
	}

	protected virtual GUIStyle GetCurrentContentStyle()
	{
		return "Window Content";
	}

	protected GUIStyle GetCurrentIconStyle(bool isRTL)
	{
		return "Window Icon " + iconType;
	}

	// Sizes the window around a content of that size, then keeps it aligned.
	public void ResizeToContentSize(int contentWidth, int contentHeight)
	{
		RectOffset padding = GetCurrentContentStyle().padding;
		windowRect.width = contentWidth + padding.horizontal;
		// contentRect.y already holds the header height plus the top padding from the last Content
		// call, so only the bottom padding is added. Called before any Content call, it uses y 0
		// and leaves out the header.
		windowRect.height = contentRect.y + contentHeight + padding.bottom;
		AlignToScreen();
	}

	public void AlignToScreen()
	{
		// With None, x is left unchanged. With Center on a 1024-wide screen, a 400-wide window
		// goes to x 312.
		if (horizontalAlign == HorizontalAlign.Left)
			windowRect.x = 0;
		else if (horizontalAlign == HorizontalAlign.Center)
			windowRect.x = (Screen.width - windowRect.width) / 2;
		else if (horizontalAlign == HorizontalAlign.Right)
			windowRect.x = Screen.width - windowRect.width;
	}
}
