/*
 * Draws a Unity IMGUI window listing toggle-able menu items whose labels come from XML, and opens
 * nested submenus in child EventGUIPanel windows, one panel per submenu depth. In play mode, Awake
 * creates the panels, Start loads names from the language XML, seeds lastActive and registers the
 * panels with kWindowManager, and the window's Content pass calls DrawMenuContent each GUI frame
 * to lay out buttons and flip items' active flags. Update compares each item's active with
 * lastActive and fires StartEvent once activeChangeDelay has passed; it also runs OnGUIMenuChange
 * whenever menuIndex changes. In edit mode, Update loads a data.xml file through WWW and builds
 * the menu array from it while that array is empty.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
[ExecuteInEditMode]
public class EventGUI : kWindow
{

	[NonSerialized]
	public static string version = "1.0.12";

	/// <summary>
	/// Every menu the window can show; only menu[menuIndex] is drawn, and the others serve as
	/// submenus through subMenuSettings.index.
	/// </summary>
	public EventGUIMenuData[] menu = new EventGUIMenuData[1];
	public int menuIndex = 0;
	/// <summary>
	/// Index of the child of the XML root that holds this window's menus.
	/// </summary>
	public int xmlChildNum = 0;

	[HideInInspector]
	public EventGUIMenuSettingsData initMenuSettings = new EventGUIMenuSettingsData();
	[HideInInspector]
	public EventGUIMenuItemSettingsData initMenuItemSettings = new EventGUIMenuItemSettingsData();
	[HideInInspector]
	public XMLNode editorXMLNode = null;

	[HideInInspector]
	public float activeChangeDelay = 0;

	/// <summary>
	/// Edit-mode load state: empty means not loaded yet, "loading" means the coroutine is running,
	/// and anything else is the downloaded XML text.
	/// </summary>
	private string editorXMLString = string.Empty;

	/// <summary>
	/// Value of menuIndex already handled; Update compares the two to detect a menu switch.
	/// </summary>
	private int lastMenuIndex = 0;
	/// <summary>
	/// Item in the current menu that was selected before the latest change, or -1;
	/// DeactivateMenuItemByLinkId reactivates it.
	/// </summary>
	private int lastActiveIndex = -1;
	
	private kXML editorXML = null;
	/// <summary>
	/// Submenu panels indexed by submenu depth, so panel 0 shows first-level submenus.
	/// </summary>
	private EventGUIPanel[] eventGUIPanels = new EventGUIPanel[0];
	private XMLNode rootNode = null;

	/// <summary>
	/// Alignment captured in Awake and restored by OnGUIMenuChange when a menu sets no alignment of
	/// its own.
	/// </summary>
	private VerticalAlign originalVerticalAlign = VerticalAlign.None;
	private HorizontalAlign originalHorizontalAlign = HorizontalAlign.None;
	/// <summary>
	/// Placeholder name for items that no XML node matches, so they still show a visible label.
	/// </summary>
	private string NO_NAME = "?";
	private bool enabledFirst = false;
	private bool buttonsLocked = false;

	/// <summary>
	/// Icon drawn beside items that have a link id; it stays null until OnSkinChanged loads it.
	/// </summary>
	Texture2D linkTexture = null;

	/// <summary>
	/// Icon size in unscaled units; DrawMenuContent overwrites both while drawing an item icon, so
	/// the measuring pass uses the size of the last icon drawn.
	/// </summary>
	float iconHeight = 25;
	float iconWidth = 25;

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor; it sets the window
	/// defaults and reapplies the current menu's state when playing.
	/// </summary>
	public void Reset ()
	{
		closable = false;
		titleAlign = WindowTitleAlign.Center;
		iconType = WindowIconType.Eye;

		if (Application.isPlaying)
			OnGUIMenuChange ();
	}

	/// <summary>
	/// Play mode builds one panel per submenu level and records the inspector alignment; edit mode
	/// migrates data from old fields.
	/// </summary>
	public override void Awake ()
	{
		base.Awake ();

		if (Application.isPlaying) {
			InitPanels (GetSubMenuDepth ());
			originalVerticalAlign = verticalAlign;
			originalHorizontalAlign = horizontalAlign;
		} else
			UpdateDeprecated ();
	}

	/// <summary>
	/// Moves events stored in the old onDisbale array into onDisable and then empties onDisbale, so
	/// a second run changes nothing.
	/// </summary>
	public void UpdateDeprecated ()
	{
		int i = 0;
		int j = 0;
		for (i = 0; i < menu.Length; i++) {
			if (menu [i] != null) {
				for (j = 0; j < menu[i].menuItems.Length; j++) {
					if (menu [i].menuItems[j].onDisbale.Length > 0) {
						menu [i].menuItems[j].onDisable = menu [i].menuItems[j].onDisbale;
						menu [i].menuItems[j].onDisbale = new TemplateEvent[0];
					}
				}
			}
		}
	}

	/// <summary>
	/// Walks submenus level by level, writes each submenu item's depth, and returns the number of
	/// levels, which is also how many panels InitPanels creates.
	/// </summary>
	public int GetSubMenuDepth ()
	{
		int depth = 0;

		// Limits the walk to 10 levels, so menus that point back to each other cannot loop
		// forever.
		int maxDepth = 10;

		int i = 0;
		int j = 0;
		int k = 0;
		int m = 0;
		
		bool needDepth = false;

		int[] lastMenuIndexes = new int[0];
		int[] currentMenuIndexes = new int[0];

		// Level 0 starts from every menu, not just menuIndex, so each submenu item first gets
		// depth 0 and is overwritten when it is reached again deeper.
		for (i = 0; i < menu.Length; i++)
			lastMenuIndexes = (int[])kUtils.AddArrays (typeof(int), lastMenuIndexes, new int[]{i});

		// Example: menu 0 opens menu 1 and menu 1 opens menu 2; pass one over [0,1,2] gives depth
		// 0 to both items, pass two over [1,2] gives menu 1's item depth 1, pass three over [2]
		// finds nothing, and the result is 2.
		for (k = 0; k < maxDepth; k++) {
			needDepth = false;
			currentMenuIndexes = new int[0];

			for (m = 0; m < lastMenuIndexes.Length; m++) {
				i = lastMenuIndexes [m];
				for (j = 0; j < menu[i].menuItems.Length; j++) {
					if (menu [i].menuItems [j].settings.subMenuSettings.enabled) {
						menu [i].menuItems [j].settings.subMenuSettings.depth = depth;
						// Queues the target menu for the next level; the same index can be queued
						// twice, which only repeats work.
						currentMenuIndexes = (int[])kUtils.AddArrays (typeof(int), currentMenuIndexes, new int[]{ menu [i].menuItems [j].settings.subMenuSettings.index });
						needDepth = true;
					}
				}
			}

			if (needDepth) {
				depth += 1;

				lastMenuIndexes = currentMenuIndexes;
			} else
				break;
		}

		return depth;
	}

	public void Start ()
	{
		// The order matters: names and item order must be loaded, and lastActive seeded, before
		// the panels start drawing.
		if (Application.isPlaying) {
			LoadkXMLData ();
			OnGUIStart ();
			PreparePanels ();
		}
	}

	/// <summary>
	/// Creates panelCount disabled, draggable child panels that share this window's width and
	/// appends them to eventGUIPanels, so their index equals submenu depth.
	/// </summary>
	public void InitPanels (int panelCount)
	{
		int i = 0;

		for (i = 0; i < panelCount; i++) {
			GameObject eventGUIPanelGO = new GameObject ("eventGUIPanel" + i);
			eventGUIPanelGO.transform.parent = transform;
			eventGUIPanelGO.transform.position = Vector3.zero;
			eventGUIPanelGO.AddComponent (typeof(EventGUIPanel));
			EventGUIPanel eventGUIPanel = (EventGUIPanel) eventGUIPanelGO.GetComponent (typeof(EventGUIPanel));
			eventGUIPanel.enabled = false;
			eventGUIPanel.closable = false;
			eventGUIPanel.draggable = true;
			eventGUIPanel.width = width;
			eventGUIPanel.Initialize ();
			eventGUIPanels = (EventGUIPanel[]) kUtils.AddArrays (typeof(EventGUIPanel), eventGUIPanels, new EventGUIPanel[]{eventGUIPanel});
		}
	}

	/// <summary>
	/// Registers each panel as a window; internalId is its index in kWindowManager.windows, taken
	/// before the append. It must run after InitPanels and before any panel is shown.
	/// </summary>
	public void PreparePanels ()
	{
		int i = 0;

		for (i = 0; i < eventGUIPanels.Length; i++) {
			kCustomWindow customWindow = eventGUIPanels [i];
			customWindow.id = (eventGUIPanels [i].GetClassName ());
			customWindow.internalId = kWindowManager.windows.Length;
			kWindowManager.windows = (kCustomWindow[])kUtils.AddArrays (typeof(kCustomWindow), kWindowManager.windows, new kCustomWindow[]{customWindow});
			eventGUIPanels [i].InitPanel (this);
		}
	}

	/// <summary>
	/// Shows the panel for depth at the edge of parentRect, at vertical offset height (the bottom
	/// of the clicked row), and makes it display the submenu of the given item. Nothing happens if
	/// no panel exists for that depth.
	/// </summary>
	public void ShowPanel (Rect parentRect, int height, int menuIndex, int menuItemIndex, int depth)
	{
		int i = 0;
		int j = 0;

		// A negative offset makes a panel overlap its parent by 3 pixels.
		int overlayWidth = -3;

		int subMenuIndex = menu [menuIndex].menuItems [menuItemIndex].settings.subMenuSettings.index;
		
		if (eventGUIPanels.Length > depth) {
			if (eventGUIPanels [depth] != null) {
				// When the panel is newly opened or switches to another submenu, the menus shown
				// at this depth and deeper are collapsed, and the deeper panels are hidden so no
				// stale sub-submenu stays open.
				if (!eventGUIPanels [depth].enabled || eventGUIPanels [depth].menuIndex != subMenuIndex) {
					for (i = depth; i < eventGUIPanels.Length; i++) {
						if (eventGUIPanels [i].enabled) {
							for (j = 0; j < menu[eventGUIPanels [i].menuIndex].menuItems.Length; j++)
								menu [eventGUIPanels [i].menuIndex].menuItems [j].settings.subMenuSettings.expanded = false;
							if (i > depth)
								eventGUIPanels [i].Hide ();
						}
					}
				}
				
				int x = 0;
				
				// Example opening right: parent x 100 and width 200 give x = 100 + 200 - 3 = 297.
				if (eventGUIPanels [depth].openPanelLeft)
					x = (int)(parentRect.x - eventGUIPanels [depth].width - overlayWidth);
				else
					x = (int)(parentRect.x + parentRect.width + overlayWidth);
				
				// The direction flags change only for later calls; this call keeps the x already
				// computed. Every panel up to this depth is switched so the chain keeps going the
				// same way.
				if (kScreen.rect.right < x + eventGUIPanels [depth].width) {
					for (i = 0; i <= depth; i++)
						eventGUIPanels [i].openPanelLeft = true;
				}
				
				if (kScreen.rect.left > x) {
					for (i = 0; i <= depth; i++)
						eventGUIPanels [i].openPanelLeft = false;
				}
				
				eventGUIPanels [depth].SetPosition (x, (int)(parentRect.y + height));
				eventGUIPanels [depth].menuIndex = subMenuIndex;
				
				if (!eventGUIPanels [depth].enabled)
					eventGUIPanels [depth].Show ();
			}
		}
	}

	/// <summary>
	/// Hides the panel at depth and all deeper ones, but only when no item of the given menu is
	/// still expanded.
	/// </summary>
	public void HidePanel (int menuIndex, int depth)
	{
		int i = 0;

		if (eventGUIPanels[depth].enabled) {
			bool expandedGUIPanel = true;
			for (i = 0; i < menu[menuIndex].menuItems.Length; i++) {
				if (menu [menuIndex].menuItems [i].settings.subMenuSettings.expanded) {
					expandedGUIPanel = false;
					break;
				}
			}

			if (expandedGUIPanel) {
				for (i = depth; i < eventGUIPanels.Length; i++)
					eventGUIPanels [i].Hide ();
			}
		}
	}

	/// <summary>
	/// Hides every submenu panel when this window is disabled.
	/// </summary>
	public override void OnDisable ()
	{
		int i = 0;
		
		for (i = 0; i < eventGUIPanels.Length; i++)
			eventGUIPanels [i].Hide ();
	}
	
	public override void Hide ()
	{
		base.Hide ();
	}
	
	public override void Show ()
	{
		base.Show ();
	}

	/// <summary>
	/// Message handler; the new index takes effect in the next Update, which calls OnGUIMenuChange.
	/// </summary>
	public void SetMenuIndex (params object[] parameters)
	{
		menuIndex = Convert.ToInt32 (parameters [0]);
	}

	/// <summary>
	/// parameters[0] is a menu index and the remaining parameters are item ids; matching items are
	/// hidden and every other item of that menu is shown again, so passing only the index shows all
	/// items.
	/// </summary>
	public void HideMenuItem (params object[] parameters)
	{
		int i = Convert.ToInt32 (parameters [0]);
		int j = 0;
		int k = 0;
		for (j = 0; j < menu[i].menuItems.Length; j++)
			menu [i].menuItems [j].settings.hidden = false;

		for (j = 1; j < parameters.Length; j++) {
			for (k = 0; k < menu[i].menuItems.Length; k++) {
				if (Equals (menu [i].menuItems [k].id, parameters [j]))
					menu [i].menuItems [k].settings.hidden = true;
			}
		}
	}

	public void SetActiveChangeDelay (float _activeChangeDelay)
	{
		activeChangeDelay = _activeChangeDelay;
	}

	public float GetActiveChangeDelay ()
	{
		return activeChangeDelay;
	}

	/// <summary>
	/// Seeds lastActive from active for all menus. For the current menu, setting it to the opposite
	/// value makes the next Update fire StartEvent for every item, and matching values fire
	/// nothing.
	/// </summary>
	public void OnGUIStart ()
	{
		int i = menuIndex;

		int j = 0;

		for (i = 0; i < menu.Length; i++) {
			if (i == menuIndex) {
				for (j = 0; j < menu[i].menuItems.Length; j++) {
					// resetAtStart first puts each item back to its activeByDefault state.
					if (menu [i].settings.resetAtStart) {
						if (menu [i].menuItems [j].settings.activeByDefault)
							menu [i].menuItems [j].active = true;
						else
							menu [i].menuItems [j].active = false;
					}
					
					if (menu [i].settings.actionAtStart)
						menu [i].menuItems [j].lastActive = !menu [i].menuItems [j].active;
					else
						menu [i].menuItems [j].lastActive = menu [i].menuItems [j].active;
				}
			} else {
				for (j = 0; j < menu[i].menuItems.Length; j++)
					menu [i].menuItems [j].lastActive = menu [i].menuItems [j].active;
			}
		}
	}

	/// <summary>
	/// Applies the current menu's settings after a switch: optionally resets items, prepares
	/// submenu states and lastActive, hides all panels and applies the menu's alignment.
	/// </summary>
	public void OnGUIMenuChange ()
	{
		int i = menuIndex;

		int j = 0;
		int n = 0;

		for (j = 0; j < menu[i].menuItems.Length; j++) {
			// The started flag lets resetAtStart apply only the first time this menu is shown,
			// while resetAtMenuChange applies on every switch.
			if (menu [i].settings.resetAtMenuChange || (!menu [i].started && menu [i].settings.resetAtStart)) {
				if (menu [i].menuItems [j].settings.activeByDefault)
					menu [i].menuItems [j].active = true;
				else
					menu [i].menuItems [j].active = false;
			}

			if (menu [i].settings.actionAtMenuChange)
				menu [i].menuItems [j].lastActive = !menu [i].menuItems [j].active;
			else
				menu [i].menuItems [j].lastActive = menu [i].menuItems [j].active;
		}

		int m = 0;
		for (j = 0; j < menu[i].menuItems.Length; j++) {
			// Each submenu's items take the parent item's activeByDefault value and the parent row
			// is collapsed, so switching menus never leaves a submenu open.
			if (menu [i].menuItems [j].settings.subMenuSettings.enabled) {
				m = menu [i].menuItems [j].settings.subMenuSettings.index;

				for (n = 0; n < menu[m].menuItems.Length; n++) {
					if (menu [i].menuItems [j].settings.activeByDefault)
						menu [m].menuItems [n].active = true;
					else
						menu [m].menuItems [n].active = false;
				}

				menu [i].menuItems [j].settings.subMenuSettings.expanded = false;

			if (menu [i].settings.actionAtMenuChange) {
				for (n = 0; n < menu[m].menuItems.Length; n++)
					menu [m].menuItems [n].lastActive = !menu [m].menuItems [n].active;
			} else {
				for (n = 0; n < menu[m].menuItems.Length; n++)
					menu [m].menuItems [n].lastActive = menu [m].menuItems [n].active;
			}
			}
		}

		// Hides all submenu panels; DrawMenuContent reopens the ones that are still expanded.
		for (j = 0; j < eventGUIPanels.Length; j++)
			eventGUIPanels [j].Hide ();

		HorizontalAlign _horizontalAlign = horizontalAlign;
		if (menu [menuIndex].settings.horizontalAlign != HorizontalAlign.None) {
			horizontalAlign = menu [menuIndex].settings.horizontalAlign;
			
			// For right-to-left text, Left and Right swap, while Center and None stay as they are.
			if (menu [menuIndex].settings.horizontalAlignRTLMirror && k.data.IsRightToLeft ()) {
				if (horizontalAlign == HorizontalAlign.Left)
					horizontalAlign = HorizontalAlign.Right;
				else if (horizontalAlign == HorizontalAlign.Right)
					horizontalAlign = HorizontalAlign.Left;
			}
		} else {
			verticalAlign = originalVerticalAlign;
			horizontalAlign = originalHorizontalAlign;
		}

		// The window is realigned only when the horizontal alignment actually changed.
		if (horizontalAlign != _horizontalAlign)
			AlignToScreen ();

		menu [i].started = true;
	}

	/// <summary>
	/// Returns the attribute text, converted for right-to-left display when needed; the type name
	/// plus the raw text is passed to the converter together with the text.
	/// </summary>
	public string GetXMLText (XMLNode node, string attributeName)
	{
		return (!k.data.IsRightToLeft () ? node.attributes [attributeName] : kConverter.TextToRTL (node.attributes [attributeName], GetType ().Name + node.attributes [attributeName]));
	}

	public string GetRawXMLText (XMLNode node, string attributeName)
	{
		return node.attributes [attributeName];
	}

	/// <summary>
	/// Writes value at index, growing the array to index + 1 if it is too short; the result may be
	/// a new array, so callers must assign it. Example: [3], index 2, value 5 gives [3, 0, 5], and
	/// skipped slots hold 0.
	/// </summary>
	public int[] SetArrayValue (int[] array, int index, int value)
	{
		if (index < array.Length) {
			array [index] = value;
			return array;
		} else {
			int[] tmparray = new int[index + 1];
			int i = 0;
			for (i = 0; i <= index; i++) {
				if (i < array.Length && i != index)
					tmparray [i] = array [i];

				if (i == index)
					tmparray [i] = value;
			}
			return tmparray;
		}
	}

	/// <summary>
	/// Loads menu titles, item names and display order from the current language XML. Update calls
	/// it again every frame until rootNode is set, and language changes and OnEnable call it too.
	/// </summary>
	public void LoadkXMLData ()
	{
		int i = 0;
		int j = 0;
		int n = 0;

		if (kData.language.dataXML != null) {
			rootNode = kData.language.dataXML;
			if (rootNode != null) {
				if (rootNode.children.Length > xmlChildNum) {
					XMLNode data = rootNode.children [xmlChildNum];
					if (data != null) {
						for (i = 0; i < menu.Length; i++) {
							// Each menu reads the child of the data node chosen by its own
							// xmlChildNum.
							XMLNode menuNode = data.children [menu [i].xmlChildNum];

							if (menuNode.HasAttribute ("title")) {
								if (k.data.IsRightToLeft ())
									menu [i].name = kConverter.TextToRTL (menuNode.attributes ["title"], GetType ().Name + menuNode.attributes ["title"]);
								else
									menu [i].name = menuNode.attributes ["title"];

								menu [i].rawName = menuNode.attributes ["title"];
							}

							menu [i].menuItemsOrder = new int[0];
							bool hasNoLangId = true;

							// Items are matched by id only when every XML child has a nolang_id;
							// if even one lacks it, items and children are paired by position
							// instead.
							for (n = 0; n < menuNode.children.Length; n++) {
								if (!menuNode.children [n].HasAttribute ("nolang_id")) {
									hasNoLangId = false;
									break;
								}
							}

							for (j = 0; j < menu [i].menuItems.Length; j++) {
								// Reset first, so an item that no XML child matches shows the
								// placeholder.
								menu [i].menuItems [j].name = NO_NAME;//Lehet üres string is, akkor nem kapnánk hibajelzést, ha nincs
								if (hasNoLangId) {
									for (n = 0; n < menuNode.children.Length; n++) {
										if (menu [i].menuItems [j].id == menuNode.children [n].attributes ["nolang_id"]) {
											// menuItemsOrder maps a display position (the XML
											// child index n) to an item index j, so the XML
											// decides the order in which DrawMenuContent draws the
											// items.
											menu [i].menuItemsOrder = SetArrayValue (menu [i].menuItemsOrder, n, j);
											menu [i].menuItems [j].rawName = GetRawXMLText (menuNode.children [n], "button");
											menu [i].menuItems [j].name = GetXMLText (menuNode.children [n], "button");

											if (menuNode.children [n].HasAttribute ("nolang_link_id"))
												menu [i].menuItems [j].SetLinkId (menuNode.children [n].attributes ["nolang_link_id"]);

											break;
										}
									}
								} else {
									// Positional mode: item j uses child j and the items keep
									// their declared order.
									menu [i].menuItemsOrder = (int[])kUtils.AddArrays (typeof(int), menu [i].menuItemsOrder, new int[]{j});
									menu [i].menuItems [j].rawName = GetRawXMLText (menuNode.children [j], "button");
									menu [i].menuItems [j].name = GetXMLText (menuNode.children [j], "button");
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs the action for item i of menu m after its active state changed. If the menu has a
	/// handler object, only a message with [menu index, item index, active, null] is sent and the
	/// item's own events and link are skipped.
	/// </summary>
	public void StartEvent (int m, int i)
	{
		int j = 0;

		if (menu [m].settings.menuHandlerObject != null) {
			object[] parameters = new object[4];
			parameters [0] = m;
			parameters [1] = i;
			parameters [2] = menu [m].menuItems [i].active;
			parameters [3] = null;

			k.events.SendMsg (menu [m].settings.menuHandlerObject, menu [m].settings.menuHandlerFunction, parameters);
		} else {
			if (menu [m].menuItems [i].active) {
				for (j = 0; j < menu[m].menuItems [i].onEnable.Length; j++) {
					if (menu [m].menuItems [i].onEnable [j] != null)
						menu [m].menuItems [i].onEnable [j].StartEvent (null);
				}

				// A link opens only on activation, after the onEnable events.
				if (!kUtils.StringEmpty (menu [m].menuItems [i].GetLinkId ()))
					k.links.OpenLink (menu [m].menuItems [i].GetLinkId ());
			} else {	
				for (j = 0; j < menu[m].menuItems [i].onDisable.Length; j++) {
					if (menu [m].menuItems [i].onDisable [j] != null)
						menu [m].menuItems [i].onDisable [j].StartEvent (null);
				}
			}
		}

		// closeOnAction collapses every item of every menu; the loops reuse j and i because the
		// item index is no longer needed.
		if (menu [m].settings.subMenuSettings.closeOnAction) {
			for (j = 0; j < menu.Length; j++) {
				for (i = 0; i < menu[j].menuItems.Length; i++)
					menu [j].menuItems [i].settings.subMenuSettings.expanded = false;
			}
		}
	}

	/// <summary>
	/// Drives state changes: each item whose active differs from lastActive has the change pushed
	/// into its submenu and, once the delay has passed, StartEvent fires and the two values match
	/// again.
	/// </summary>
	public override void Update ()
	{
		base.Update ();

		int i = 0;
		int j = 0;
		// This local k hides the class's k member for the rest of this method.
		int k = 0;

		if (Application.isPlaying) {
			if (rootNode != null) {
				for (i = 0; i < menu.Length; i++) {
					for (j = 0; j < menu[i].menuItems.Length; j++) {
						if (menu [i].menuItems [j].lastActive != menu [i].menuItems [j].active) {
							// Copies the parent's new state into every item of its submenu, unless
							// the submenu is this same menu; this repeats each frame until the
							// delay passes.
							if (menu [i].menuItems [j].settings.subMenuSettings.enabled && menu [i].menuItems [j].settings.subMenuSettings.index != i) {
								for (k = 0; k < menu[menu[i].menuItems [j].settings.subMenuSettings.index].menuItems.Length; k++) {
									menu [menu [i].menuItems [j].settings.subMenuSettings.index].menuItems [k].active = menu [i].menuItems [j].active;
								}
							}

							// Example: activeChangeDelay 0.5 and a click at Time.time 10 fire on
							// the first frame after 10.5. activeChanged is then reset to 0, so
							// state changes made from code without a timestamp fire at once.
							if (menu [i].menuItems [j].activeChanged + activeChangeDelay < Time.time) {
								StartEvent (i, j);
								menu [i].menuItems [j].lastActive = menu [i].menuItems [j].active;
								menu [i].menuItems [j].activeChanged = 0;
							}
						}
					}
				}

				if (lastMenuIndex != menuIndex) {
					OnGUIMenuChange ();
					lastMenuIndex = menuIndex;
				}

			} else
				LoadkXMLData ();
		} else {
			if (editorXMLNode != null && editorXMLNode.children.Length > 0) {
				// Edit-mode import runs only while the menu array is empty; it adds one menu per
				// XML child and one item per grandchild, with ids taken from nolang_id.
				if (menu.Length == 0 && editorXMLNode.children.Length > xmlChildNum) {
					XMLNode data = editorXMLNode.children [xmlChildNum];
					if (data != null) {
						while (menu.Length < data.children.Length) {
							int num = menu.Length;
						
							EventGUIMenuData newEventGUIMenu = new EventGUIMenuData ();
							newEventGUIMenu.xmlChildNum = num;
							newEventGUIMenu.settings = initMenuSettings;
							while (newEventGUIMenu.menuItems.Length < data.children[num].children.Length) {
								int itemNum = newEventGUIMenu.menuItems.Length;
								EventGUIMenuItemData newEventGUIMenuItem = new EventGUIMenuItemData ();
								if (data.children [num].children [itemNum].HasAttribute ("nolang_id"))
									newEventGUIMenuItem.id = data.children [num].children [itemNum].attributes ["nolang_id"];

								newEventGUIMenuItem.settings = initMenuItemSettings;

								newEventGUIMenu.menuItems = (EventGUIMenuItemData[])kUtils.AddArrays (typeof(EventGUIMenuItemData), newEventGUIMenu.menuItems, new EventGUIMenuItemData[]{newEventGUIMenuItem});
							}
						
							menu = (EventGUIMenuData[])kUtils.AddArrays (typeof(EventGUIMenuData), menu, new EventGUIMenuData[]{newEventGUIMenu});
						}

						// Refreshes editor names from the raw XML text with no right-to-left
						// conversion; an item whose id matches no child shows the placeholder.
						for (i = 0; i < menu.Length && i < data.children.Length; i++) {
							XMLNode menuNode = data.children [i];
							if (menuNode.HasAttribute ("title"))
								menu [i].name = menuNode.attributes ["title"];

							for (j = 0; j < menu[i].menuItems.Length && j < menuNode.children.Length; j++) {
								menu [i].menuItems [j].name = NO_NAME;
								for (k = 0; k < menuNode.children.Length; k++) {
									if (menuNode.children [k].HasAttribute ("nolang_id") && menu [i].menuItems [j].id == menuNode.children [k].attributes ["nolang_id"])
										menu [i].menuItems [j].name = menuNode.children [k].attributes ["button"];
								}
							}
						}
					}
				}
			} else if (editorXMLString == string.Empty)
				StartCoroutine (LoadEditorXML ());
			else if (editorXMLString != "loading" && editorXML != null)
				editorXMLNode = kXML.Parse (editorXMLString);
		}
	}

	/// <summary>
	/// Prepends the file protocol to a plain path; URLs already starting with the file or http
	/// protocol are returned unchanged.
	/// </summary>
	public string PrepareFileUrl (string url)
	{
		if (!(url.IndexOf (kConstants.PROTOCOL_FILE) == 0 || url.IndexOf (kConstants.PROTOCOL_HTTP) == 0))
			url = kConstants.PROTOCOL_FILE + url;

		return url;
	}

	/// <summary>
	/// Coroutine that downloads the editor data.xml; on failure it logs the error and clears the
	/// text, so the next edit-mode Update tries again.
	/// </summary>
	public IEnumerator LoadEditorXML ()
	{
		editorXMLString = "loading";
		string url = null;
		WWW www = null;

		url = Application.dataPath + "/External Data/languages/hu/data/data.xml";

		url = PrepareFileUrl (url);

		www = new WWW (url);
		yield return www;
		if (String.IsNullOrEmpty (www.error))
			editorXMLString = www.text;
		else {
			editorXMLString = string.Empty;
			Debug.Log (www.error + " " + url);
		}
	}

	/// <summary>
	/// Play mode reloads names each time the window is enabled, but runs OnGUIMenuChange only on
	/// the first enable so later enables keep the current item states.
	/// </summary>
	public override void OnEnable ()
	{
		if (Application.isPlaying) {
			LoadkXMLData ();

			if (!enabledFirst) {
				OnGUIMenuChange ();
				enabledFirst = true;
			}
		} else {
			editorXML = (kXML)FindObjectOfType (typeof(kXML));

			// A fresh empty node has no children, so Update goes on to load the editor XML file.
			if (menu.Length == 0)
				editorXMLNode = new XMLNode ();
		}
	}

	/// <summary>
	/// Message handler: while locked, DrawMenuContent ignores clicks on rows, icons and submenu
	/// arrows.
	/// </summary>
	public void LockButtons (params object[] parameters)
	{
		bool locked = Convert.ToBoolean (parameters [0]);

		buttonsLocked = locked;
	}

	/// <summary>
	/// Changes the given style in place and returns it. Left and Right anchors swap for
	/// right-to-left text, an unknown buttonStyle string leaves the font style unchanged, and an
	/// expanded submenu row is always bold.
	/// </summary>
	public GUIStyle GetMenuItemButtonStyle (GUIStyle buttonStyle, EventGUIMenuItemSettingsData settings)
	{
		if (settings.horizontalAlign == HorizontalAlign.Left) {
			if (k.data.IsRightToLeft ())
				buttonStyle.alignment = TextAnchor.UpperRight;
			else
				buttonStyle.alignment = TextAnchor.UpperLeft;
		} else if (settings.horizontalAlign == HorizontalAlign.Center)
			buttonStyle.alignment = TextAnchor.UpperCenter;
		else if (settings.horizontalAlign == HorizontalAlign.Right) {
			if (k.data.IsRightToLeft ())
				buttonStyle.alignment = TextAnchor.UpperLeft;
			else
				buttonStyle.alignment = TextAnchor.UpperRight;
		}

		if (settings.buttonStyle == "Normal")
			buttonStyle.fontStyle = FontStyle.Normal;
		else if (settings.buttonStyle == "Bold")
			buttonStyle.fontStyle = FontStyle.Bold;
		else if (settings.buttonStyle == "Italic")
			buttonStyle.fontStyle = FontStyle.Italic;
		else if (settings.buttonStyle == "BoldAndItalic")
			buttonStyle.fontStyle = FontStyle.BoldAndItalic;

		if (settings.subMenuSettings.expanded)
			buttonStyle.fontStyle = FontStyle.Bold;

		return buttonStyle;
	}

	/// <summary>
	/// Measures, then draws, menu m into rect and returns (content width, total height) for
	/// resizing. callWindowRect is passed on to ShowPanel so submenu panels line up beside the
	/// calling window.
	/// </summary>
	public Vector2 DrawMenuContent (int m, Rect rect, Rect callWindowRect)
	{
		float maxContentWidth = contentRect.width;
		// minimizeWidth starts from 0, so the width grows only as far as the title and items need.
		if (menu[m].settings.minimizeWidth)
			maxContentWidth = 0;

		float maxWidth = contentRect.width;

		GUIStyle buttonStyle = null;
		GUIStyle contentButtonStyle = null;

		GUIStyle separatorStyle = new GUIStyle ("Panel Window Separator");
		GUIStyle list1SubmenuIconStyle = new GUIStyle ("Panel Window Submenu Icon");

		GUIStyle headerTextStyle = GUI.skin.GetStyle ("Window Title Label");

		Rect submenuIconRect = new Rect ();
		Rect realSubmenuIconRect = new Rect (0, 0, 
		                                     list1SubmenuIconStyle.fixedWidth,
		                                     list1SubmenuIconStyle.fixedHeight
		                                     );

		float buttonGap = menu[m].settings.buttonGap;

		string buttonText = null;

		Vector2 textSize = new Vector2 ();

		if (k.data.IsRightToLeft ()) 
			realSubmenuIconRect.x = 0;
		else
			realSubmenuIconRect.x = rect.width - list1SubmenuIconStyle.fixedWidth;

		submenuIconRect = realSubmenuIconRect;

		// The submenu arrow's click area reaches 16*skinSize further left than the arrow itself;
		// with skinSize 1 it starts 16 pixels earlier and is 16 pixels wider.
		int submenuIconOffset = (int)(8f * kGlobals.skinSize);
		submenuIconRect.x -= submenuIconOffset * 2;
		submenuIconRect.width += submenuIconOffset * 2;

		float submenuIconWidthWithMargin = submenuIconRect.width;

		int i = 0;
		int j = 0;
		int n = 0;

		EventGUIMenuItemData menuItem = null;

		Vector2 headerTextSize = headerTextStyle.CalcSize (new GUIContent (title));

		// Right padding keeps the title clear of the close button (30 or 55 depending on title
		// alignment) and of the window icon (its width plus 8).
		int menuRightPadding = 10;
		if (closable) {
			if (titleAlign != WindowTitleAlign.Center)
				menuRightPadding = 30;
			else
				menuRightPadding = 55;
		}

		if (iconType != WindowIconType.None) {
			GUIStyle iconStyle = GetCurrentIconStyle (k.data.IsRightToLeft ());
			Vector2 iconSize = iconStyle.CalcSize (new GUIContent (string.Empty));
			menuRightPadding += (int)(iconSize.x + 8);
		}

		maxContentWidth = Mathf.Max (maxContentWidth, headerTextSize.x + menuRightPadding);
		maxContentWidth = Mathf.Max (maxContentWidth, menu[m].settings.minimumWidth);
		// width - rect.width is the window's own chrome, so the content must be wide enough for
		// the header to reach minimumHeaderWidth.
		maxContentWidth = Mathf.Max (maxContentWidth, minimumHeaderWidth - (width - rect.width));
		
		// First pass: measure every visible item to find the widest row before drawing anything,
		// so all rows share one width.
		for (j = 0; j < menu[m].menuItemsOrder.Length; j++) {
			i = menu[m].menuItemsOrder [j];

			buttonText = menu [m].menuItems [i].name;
			if (!menu [m].menuItems [i].settings.hidden) {
				contentButtonStyle = new GUIStyle ("EventGUI Button");

				if (menu [m].menuItems [i].settings.subMenuSettings.enabled)
					contentButtonStyle.fontStyle = FontStyle.Bold;

				menuItem = menu [m].menuItems [i];

				// An empty label keeps the size measured for the previous item.
				if (buttonText != string.Empty)
					textSize = contentButtonStyle.CalcSize (new GUIContent (buttonText));

				// A submenu row shows the submenu's name, or the name of its only item when the
				// submenu has exactly one.
				if (menuItem.settings.subMenuSettings.enabled) {
					if (menu [menuItem.settings.subMenuSettings.index].menuItems.Length == 1) //Ha csak egy almenüjében van, és az beállítja az értéket magának
						buttonText = menuItem.name;
					else
						buttonText = menu [menuItem.settings.subMenuSettings.index].name;

					if (buttonText != string.Empty)
						textSize = contentButtonStyle.CalcSize (new GUIContent (buttonText));
				}

				float iconWidthWithMargin = 0;
				if (menuItem.settings.icon != null) {
					float iconWidthMultiplier = 2;
					if (menuItem.settings.horizontalAlign != HorizontalAlign.Center)
						iconWidthMultiplier = 1;

					iconWidthWithMargin = iconWidth * kGlobals.skinSize * iconWidthMultiplier;
				}

				// maxContentWidth includes the submenu arrow area, but maxWidth (used to wrap
				// text) does not.
				maxContentWidth = Mathf.Max (maxContentWidth, textSize.x + submenuIconWidthWithMargin + iconWidthWithMargin);
				maxWidth = Mathf.Max (maxWidth, textSize.x + iconWidthWithMargin);
			}
		}

		// Second pass: draw the rows; buttonGap is the running y offset inside rect, and it starts
		// at one gap.
		for (j = 0; j < menu[m].menuItemsOrder.Length; j++) {
			i = menu[m].menuItemsOrder [j];

			string rawTitle = menu [m].menuItems [i].rawName;
			buttonText = menu [m].menuItems [i].name;

			submenuIconRect.y = buttonGap;
			buttonStyle = GetMenuItemButtonStyle (new GUIStyle ("EventGUI Button"), menu [m].menuItems [i].settings);

			if (!menu [m].menuItems [i].settings.hidden) {
				menuItem = menu [m].menuItems [i];

				// A submenu that points back to its own menu opens no panel.
				bool subMenuEnabled = menuItem.settings.subMenuSettings.enabled && (menuItem.settings.subMenuSettings.index != m);
				if (menuItem.settings.subMenuSettings.enabled) {
					//Ha csak egy almenüjében van, és az beállítja az értéket magának
					if (menu[menuItem.settings.subMenuSettings.index].menuItems.Length == 1) {
						subMenuEnabled = false;
						menuItem = menu [menuItem.settings.subMenuSettings.index].menuItems [0];
						buttonText = menuItem.name;
						rawTitle = menuItem.rawName;
					} else {
						buttonText = menu [menuItem.settings.subMenuSettings.index].name;
						rawTitle = menu [menuItem.settings.subMenuSettings.index].rawName;
					}
				}

				contentButtonStyle = new GUIStyle ("EventGUI Button");
				if (menu [m].menuItems [i].settings.subMenuSettings.enabled)
					contentButtonStyle.fontStyle = FontStyle.Bold;

				if (buttonText != string.Empty) {
					textSize.x = maxWidth;
					// Row height is the label's wrapped height at maxWidth.
					textSize.y = contentButtonStyle.CalcHeight (new GUIContent (buttonText), maxWidth);
				}

				submenuIconRect.height = textSize.y;

				Rect mouseOverRect = new Rect (
					                 rect.x,
					                 rect.y + buttonGap,
					                 maxContentWidth, 
					                 textSize.y);

				Rect buttonTextRect;

				if (menuItem.settings.icon != null) {
					float iconWidthMultiplier = 2f;

					float iconWidthWithMargin = iconWidth * kGlobals.skinSize * iconWidthMultiplier;

					if (k.data.IsRightToLeft ())
						buttonTextRect = new Rect (rect.x + submenuIconWidthWithMargin, rect.y + buttonGap, maxContentWidth - submenuIconWidthWithMargin - iconWidthWithMargin, textSize.y);
					else
						buttonTextRect = new Rect (rect.x + iconWidthWithMargin, rect.y + buttonGap, maxContentWidth - submenuIconWidthWithMargin - iconWidthWithMargin, textSize.y);
				} else {
					float iconWidthWithMargin;
					if (subMenuEnabled)
						iconWidthWithMargin = submenuIconRect.width;
					else
						iconWidthWithMargin = 5;

					buttonTextRect = new Rect (rect.x + 5, rect.y + buttonGap, maxContentWidth - 5 - iconWidthWithMargin, textSize.y);
				}

				bool expandTree = false;

				if (subMenuEnabled) {
					// Centers the arrow graphic vertically within the row.
					realSubmenuIconRect.y = buttonGap + textSize.y * 0.5f - list1SubmenuIconStyle.fixedHeight / 2;
					GUI.Box (realSubmenuIconRect, string.Empty, list1SubmenuIconStyle);

                    if (GUI.Button(submenuIconRect, string.Empty, buttonStyle) && !buttonsLocked)
                        expandTree = true;
				}

                // Inactive items are drawn with half-opacity text.
                if (menuItem.active)
                {
                    buttonStyle.normal.textColor = new Color(buttonStyle.normal.textColor.r, buttonStyle.normal.textColor.g, buttonStyle.normal.textColor.b, 1f);
                    buttonStyle.hover.textColor = new Color(buttonStyle.hover.textColor.r, buttonStyle.hover.textColor.g, buttonStyle.hover.textColor.b, 1f);
                }
                else
                {
                    buttonStyle.normal.textColor = new Color(buttonStyle.normal.textColor.r, buttonStyle.normal.textColor.g, buttonStyle.normal.textColor.b, 0.5f);
                    buttonStyle.hover.textColor = new Color(buttonStyle.hover.textColor.r, buttonStyle.hover.textColor.g, buttonStyle.hover.textColor.b, 0.5f);
                }

				
				bool leftPaneIconClicked = false;
				Rect iconRect = new Rect ();
				float currentGUIColorAlpha = 0;

				// A link icon takes priority over the item's own icon; it sits half its width in
				// from the row's left edge and is mirrored to the right for right-to-left text.
				if (!kUtils.StringEmpty(menu[m].menuItems[i].GetLinkId()))
				{
					iconRect = new Rect(
						mouseOverRect.x + linkTexture.width * 0.5f,
						mouseOverRect.y + (mouseOverRect.height - linkTexture.height) * 0.5f,
						linkTexture.width,
						linkTexture.height
					);
					
					if(k.data.IsRightToLeft())
						iconRect.x = mouseOverRect.x + mouseOverRect.width - (iconRect.x - mouseOverRect.x) - linkTexture.width;

					// GUI.color is global, so its alpha is saved and restored around each icon
					// draw.
					currentGUIColorAlpha = GUI.color.a;
					
					GUI.color = new Color(
						GUI.color.r,
						GUI.color.g,
						GUI.color.b,
						1f * currentAlpha
					);
					GUI.DrawTexture(iconRect, linkTexture);
					
					GUI.color = new Color(
						GUI.color.r,
						GUI.color.g,
						GUI.color.b,
						currentGUIColorAlpha
					);
				}
				else if (menuItem.settings.icon != null) {
					iconHeight = 22;
					// Keeps the icon's aspect ratio at a height of 22; a 44x22 texture gives
					// iconWidth 44.
					iconWidth = 22 * ((float)menuItem.settings.icon.width / menuItem.settings.icon.height);
					iconRect = new Rect (
												mouseOverRect.x + iconWidth * kGlobals.skinSize * 0.5f,
						mouseOverRect.y + (mouseOverRect.height - iconHeight * kGlobals.skinSize) * 0.5f,
						iconWidth * kGlobals.skinSize,
						iconHeight * kGlobals.skinSize
					);
					if(k.data.IsRightToLeft())
						iconRect.x = mouseOverRect.x + mouseOverRect.width - (iconRect.x - mouseOverRect.x) - iconWidth * kGlobals.skinSize;
					
					
					currentGUIColorAlpha = GUI.color.a;
					
					if(menuItem.active)
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f * currentAlpha);
					else
						GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f * currentAlpha);
					
					GUI.DrawTexture (iconRect, menuItem.settings.icon, ScaleMode.ScaleToFit);
					
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, currentGUIColorAlpha);
					
					// Pressing the mouse on the icon counts as clicking the row.
					if (Event.current.type == EventType.MouseDown && iconRect.Contains(Event.current.mousePosition))
						leftPaneIconClicked = true;
				}

				if (GUI.Button (buttonTextRect, buttonText, buttonStyle)
				    || menu [m].menuItems [i].buttonClick || leftPaneIconClicked) {
					if (!buttonsLocked) {
						k.textToSpeech.GetSpeechByType (rawTitle, "EventGUIButton");

						// Deselectable menus toggle the item; otherwise clicking always activates
						// it.
						if (menu [m].settings.deselectableStates) {
							menuItem.active = !menuItem.active;
							if (menu [m].settings.preservedStates)
								lastActiveIndex = -1;
						} else {
							menuItem.active = true;

							// Clearing lastActive makes Update fire StartEvent even if the item
							// was already active.
							if (!menu [m].settings.preservedStates)
								menuItem.lastActive = false;

							if (subMenuEnabled)
								expandTree = true;
						}

						if (menu [m].settings.subMenuSettings.preservedStates) {
							for (n = 0; n < menu[m].menuItems.Length; n++) {
								if (i != n)
									menu [m].menuItems [n].settings.subMenuSettings.expanded = false;
							}
						}

						// Starts the activeChangeDelay countdown that Update checks.
						menuItem.activeChanged = Time.time;

						// Preserved states act like radio buttons: every other item is turned off,
						// and the item still marked lastActive is remembered as the previous
						// selection.
						if (menu [m].settings.preservedStates && menuItem.active) {
							for (n = 0; n < menu[m].menuItems.Length; n++) {
								if (i != n)
									menu [m].menuItems [n].active = false;

								if (menu [m].menuItems [n].lastActive)
									lastActiveIndex = n;
							}
						}

						menu [m].menuItems [i].buttonClick = false;

						if (!menuItem.active)
							lastActiveIndex = i;
					}
				}

				// Deselectable submenus toggle their expansion; with preserved submenu states only
				// one row stays expanded.
				if (expandTree) {
					if (menu [m].settings.subMenuSettings.deselectableStates)
						menu [m].menuItems [i].settings.subMenuSettings.expanded = !menu [m].menuItems [i].settings.subMenuSettings.expanded;
					else
						menu [m].menuItems [i].settings.subMenuSettings.expanded = true;

					if (menu [m].menuItems [i].settings.subMenuSettings.expanded && menu [m].settings.subMenuSettings.preservedStates) {
						for (n = 0; n < menu[m].menuItems.Length; n++) {
							if (i != n)
								menu [m].menuItems [n].settings.subMenuSettings.expanded = false;
						}
					}
				}

				// Example with buttonGap 4, text height 20, separator 2 and separators on: 4 + 20
				// + 2 + 4 = 30, plus 2 gives 32, a separator is drawn at 32, and another gap makes
				// 36.
				buttonGap += textSize.y + separatorStyle.fixedHeight + menu[m].settings.buttonGap;
				if (menu [m].settings.useSeparator)
					buttonGap += separatorStyle.fixedHeight;

				if (j < menu[m].menuItemsOrder.Length - 1) {
					if (menu [m].settings.useSeparator)
						GUI.Box (new Rect (0, buttonGap, rect.width, separatorStyle.fixedHeight), string.Empty, separatorStyle);
					buttonGap += menu[m].settings.buttonGap;
				}

				// Opens the panel below this row (buttonGap now points past it) or hides it when
				// collapsed; HidePanel still waits until no sibling is expanded.
				if (subMenuEnabled) {
					if (menuItem.settings.subMenuSettings.expanded)
						ShowPanel (callWindowRect, (int)buttonGap, m, i, menuItem.settings.subMenuSettings.depth);
					else
						HidePanel (m, menuItem.settings.subMenuSettings.depth);
				}
			}
		}

		return new Vector2 (maxContentWidth, buttonGap);
	}

	/// <summary>
	/// Content padding by window type; no style is used when there is no current skin.
	/// </summary>
	protected override GUIStyle GetCurrentContentStyle ()
	{
		GUIStyle windowContentStyle = GUIStyle.none;
		GUISkin currentSkin = k.skinManager.GetCurrentGUISkin ();

		if (currentSkin != null) {
			switch (windowType) {
				case WindowType.Header:
					windowContentStyle = new GUIStyle ("Window Content");
					// Header windows trim padding by the skin scale: skinSize 1.5 removes 6 from
					// the top and 3 from the bottom.
					windowContentStyle.padding.top -= (int)Mathf.Floor (4 * kGlobals.skinSize);
					windowContentStyle.padding.bottom -= (int)Mathf.Floor (2 * kGlobals.skinSize);
				
					GUIStyle contentButtonStyle = new GUIStyle ("EventGUI Button");

					// Without separators, the button margins are added to the padding so the edge
					// spacing matches the spacing between buttons.
					if (!menu [menuIndex].settings.useSeparator && contentButtonStyle != null) {
						windowContentStyle.padding.top += contentButtonStyle.margin.bottom;
						windowContentStyle.padding.bottom += contentButtonStyle.margin.top;
					}
					break;
				case WindowType.HeaderAndFooter:
					windowContentStyle = currentSkin.GetStyle ("Window Content With Footer");
					break;
				case WindowType.Quiz:
					windowContentStyle = currentSkin.GetStyle ("Window Content Quiz");
					break;
			}
		}

		return windowContentStyle;
	}
	
	/// <summary>
	/// Draws only the current menu, sets the window title from that menu's name, and resizes the
	/// window to the measured content.
	/// </summary>
	public override void Content (Rect rect, bool isRTL, Event e)
	{
		GUI.BeginGroup (rect);

		int i = 0;
		int menuHeight = 0;

		for (i = 0; i < menu.Length; i++) {
			if (i == menuIndex) {

				title = menu [i].name;
				rawTitle = menu [i].rawName;

				Vector2 contentSize = DrawMenuContent (i, rect, windowRect);
				menuHeight += (int)contentSize.y;
				ResizeToContentSize ((int)contentSize.x, menuHeight);
			}
		}

		GUI.EndGroup ();
	}

	/// <summary>
	/// Turns off the items linked to _linkId and, for preserved-state menus, reactivates the
	/// previously selected item. When several items match, the last one is used for the comparison.
	/// </summary>
	public void DeactivateMenuItemByLinkId (string _linkId)
	{
		int i = 0;

		int menuItemIndex = -1;

		//Kikeressük, hogy mely menüpontot akarjuk deaktiválni
		for (i = 0; i < menu[menuIndex].menuItems.Length; i++) {
			if (kUtils.StringsEqual (menu [menuIndex].menuItems [i].GetLinkId (), _linkId))
				menuItemIndex = i;
		}

		//Ha megjegyzett menüpont van, és csak megjegyzés állapota van beállítva, akkor ha van megjegyzett menüpont, aktiváljuk
		if (lastActiveIndex > -1 && menu[menuIndex].settings.preservedStates) {
			// A deselectable menu restores the previous item only when the closed item is a
			// different one, so closing the remembered item does not turn it back on.
			if (!menu [menuIndex].settings.deselectableStates ||
			    (menu [menuIndex].settings.deselectableStates && menuItemIndex > -1 && menuItemIndex != lastActiveIndex))
				menu[menuIndex].menuItems[lastActiveIndex].active = true;
		}

		//Pedig ha van megjegyzett menüpont, ez már nem fog számítani
		for (i = 0; i < menu[menuIndex].menuItems.Length; i++) {
			if (kUtils.StringsEqual (menu [menuIndex].menuItems [i].GetLinkId (), _linkId))
				menu [menuIndex].menuItems [i].active = false;
		}
	}

	/// <summary>
	/// Message handler that reloads names and order for the new language.
	/// </summary>
	public void OnLanguageChanged (params object[] parameters)
	{
		LoadkXMLData ();
	}

	/// <summary>
	/// Reloads the link icon from the current skin; link icons cannot be drawn until this has run.
	/// </summary>
	public void OnSkinChanged (params object[] parameters)
	{
		linkTexture = k.skinManager.LoadTextureFromSkin (
			kConstants.HELP_IMAGE_PREFIX + " ToolButton " + kConstants.TB_ID_RELATED);
	}

	/// <summary>
	/// parameters[0] is the scene id of the closed dialog; it is mapped to a link id so the item
	/// that opened the dialog is turned off.
	/// </summary>
	public void OnOpenRelatedDialogClosed (params object[] parameters)
	{
		string _sceneId = (string)(parameters [0]);
		
		DeactivateMenuItemByLinkId (k.links.GetLinkIdBySceneId (_sceneId));
	}
}
