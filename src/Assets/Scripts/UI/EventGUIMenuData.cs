/*
 * Serializable data for an EventGUI menu. A menu holds its items, an item order and its settings.
 * An item holds its state, its own settings, and the TemplateEvent lists to run when it turns on
 * or off. Every array and nested settings object starts as a non-null, empty instance, so code can
 * loop over them without null checks.
 */
using System;
using UnityEngine;

[Serializable]
public class EventGUIMenuData
{
	public string name = string.Empty;
	public string rawName = string.Empty;
	public int xmlChildNum = 0;
	public EventGUIMenuItemData[] menuItems = new EventGUIMenuItemData[0];
	public int[] menuItemsOrder = new int[0];
	public EventGUIMenuSettingsData settings = new EventGUIMenuSettingsData();
	/// <summary>
	/// NonSerialized keeps this run-time flag out of the saved data.
	/// </summary>
	[NonSerialized]
	public bool started = false;
}

[Serializable]
public class EventGUIMenuSettingsData
{
	public bool resetAtStart = false;
	public bool actionAtStart = false;
	public bool resetAtMenuChange = false;
	public bool actionAtMenuChange = false;
	public bool deselectableStates = false;
	public bool preservedStates = false;
	public HorizontalAlign horizontalAlign = HorizontalAlign.None;
	public bool horizontalAlignRTLMirror = false;
	public GameObject menuHandlerObject = null;
	public string menuHandlerFunction = string.Empty;
	public bool minimizeWidth = false;
	public float minimumWidth = 0;
	public float buttonGap = 0;
	public bool useSeparator = false;
	public EventGUIMenuSubMenuSettingsData subMenuSettings = new EventGUIMenuSubMenuSettingsData();
}

[Serializable]
public class EventGUIMenuSubMenuSettingsData
{
	public bool closeOnAction = false;
	public bool deselectableStates = false;
	public bool preservedStates = false;
}

[Serializable]
public class EventGUIMenuItemData
{
	public string id = string.Empty;
	public string name = string.Empty;
	public string rawName = string.Empty;
	public bool active = false;
	public bool lastActive = false;
	public float activeChanged = 0;
	public bool buttonClick = false;
	public EventGUIMenuItemSettingsData settings = new EventGUIMenuItemSettingsData();
	public TemplateEvent[] onEnable = new TemplateEvent[0];
	public TemplateEvent[] onDisable = new TemplateEvent[0];
	public TemplateEvent[] onDisbale = new TemplateEvent[0];

	/// <summary>
	/// Unity does not serialize a private field without SerializeField, so this id exists only at
	/// run time and is reached through GetLinkId and SetLinkId.
	/// </summary>
	string linkId = string.Empty;

	public string GetLinkId()
	{
		return linkId;
	}

	public void SetLinkId(string _linkId)
	{
		linkId = _linkId;
	}
}

[Serializable]
public class EventGUIMenuItemSettingsData
{
	public bool activeByDefault = false;
	public bool hidden = false;
	public Texture2D icon = null;
	public HorizontalAlign horizontalAlign = HorizontalAlign.Left;
	public string buttonStyle = "Normal";
	public EventGUIMenuItemSubMenuSettingsData subMenuSettings = new EventGUIMenuItemSubMenuSettingsData();
}

[Serializable]
public class EventGUIMenuItemSubMenuSettingsData
{
	public bool enabled = false;
	public int index = 0;
	public int depth = 0;
	public bool expanded = false;
}
