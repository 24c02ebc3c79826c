/*
 * Awake copies width into windowRect. OnGUI opens a group at windowRect, applies currentAlpha, and
 * calls Content, which subclasses override. Show and Hide switch enabled, and Show also restores
 * full alpha. OnEnable and ResetVisibility restart the uptime timer that kPlayer compares against.
 */
using UnityEngine;

// The base of all windows: drawn while enabled, at windowRect, with its alpha.
public class kCustomWindow : MonoBehaviour
{
	public string id;
	public int internalId;
	public float width = 200f;
	public Rect windowRect;
	public string title = string.Empty;
	public string rawTitle = string.Empty;
	public bool closable = true;
	public bool draggable = false;
	public float uptime = 0f;
	[HideInInspector]
	public float currentAlpha = 1f;

	protected Rect contentRect;
	protected float uptimeStart;

	public virtual void Awake()
	{
		Initialize();
	}

	public virtual void OnEnable()
	{
		ResetUptimeTimer();
	}

	public virtual void OnDisable()
	{
	}

	public virtual void Update()
	{
	}

	public void OnGUI()
	{
		GUI.BeginGroup(windowRect);
		// Only the alpha of the current GUI color is replaced, so the window's content inherits
		// the tint and fades with currentAlpha.
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, currentAlpha);
		Content(k.data.IsRightToLeft(), Event.current);
		GUI.EndGroup();
	}

	protected virtual void Content(bool isRTL, Event e)
	{
	}

	public void Initialize()
	{
		windowRect.width = width;
	}

	public virtual void Show()
	{
		enabled = true;
		currentAlpha = 1f;
	}

	public virtual void Hide()
	{
		enabled = false;
	}

	// Transparent, but still running and drawing.
	public virtual void HideAndKeepEnabled()
	{
		currentAlpha = 0f;
	}

	public virtual void ResetVisibility()
	{
		currentAlpha = 1f;
		ResetUptimeTimer();
	}

	public void ResetUptimeTimer()
	{
		uptimeStart = Time.time;
	}

	public bool IsOpaque()
	{
		return currentAlpha >= 1f;
	}

	public bool IsTouchOverWindow()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Vector2 position = Input.GetTouch(i).position;
			// Touch positions count y up from the bottom, while windowRect counts y down from the
			// top. On a 768-pixel-high screen, a touch at y 700 is tested at GUI y 68.
			if (windowRect.Contains(new Vector2(position.x, Screen.height - position.y)))
				return true;
		}
		return false;
	}

	public void SetPosition(int x, int y)
	{
		windowRect.x = x;
		windowRect.y = y;
	}

	public string GetClassName()
	{
		return GetType().Name;
	}
}
