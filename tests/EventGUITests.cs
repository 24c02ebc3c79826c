/*
 * Runs the scene's EventGUI menu through real frames and clicks. The tests check texts taken from
 * the language XML, which is Hungarian until SetLanguage switches to English, and check drawing
 * and layout. They also check how clicks drive the animation player, links, submenu panels and a
 * handler object. AddItem and AddSubmenu grow the menu arrays before Start. The submenu's front
 * item shares the onEnable events of menu 0's second item, so choosing it switches the player to
 * item 1. MenuHandler keeps the parameter array that a menu handler function receives.
 */
using UnityEngine;
using Xunit;

// Receives a menu handler's calls.
public class MenuHandler : MonoBehaviour
{
	public object[] received;

	public void OnMenuItem(object[] _params)
	{
		// For example, the first click in the handler test stores { 0, 1, true, null }.
		received = _params;
	}
}

public class EventGUITests : SceneTest
{
	EventGUIMenuData Menu(int index) => scene.menu.menu[index];

	EventGUIMenuItemData AddItem(int menuIndex, string id)
	{
		EventGUIMenuItemData item = new EventGUIMenuItemData();
		item.id = id;
		// The cast result of kUtils.AddArrays replaces the menu's array, with the new item last.
		Menu(menuIndex).menuItems = (EventGUIMenuItemData[])kUtils.AddArrays(typeof(EventGUIMenuItemData), Menu(menuIndex).menuItems, new EventGUIMenuItemData[] { item });
		return item;
	}

	// Menu 0 gets the items "related" and "views", which opens menu 1: "front" (switching the player to item 1) and "side".
	EventGUIMenuItemData AddSubmenu()
	{
		AddItem(0, "related");
		EventGUIMenuItemData views = AddItem(0, "views");
		views.settings.subMenuSettings.enabled = true;
		views.settings.subMenuSettings.index = 1;
		scene.menu.menu = (EventGUIMenuData[])kUtils.AddArrays(typeof(EventGUIMenuData), scene.menu.menu, new EventGUIMenuData[] { new EventGUIMenuData() });
		Menu(1).xmlChildNum = 1;
		AddItem(1, "front").onEnable = Menu(0).menuItems[1].onEnable;
		AddItem(1, "side");
		return views;
	}

	void Send(string message, params object[] args)
	{
		scene.menuObject.SendMessage(message, args);
	}

	[Fact]
	public void TakesItsTextsFromTheLanguagesDataXml()
	{
		EventGUIMenuItemData related = AddItem(0, "related");
		EventGUIMenuItemData missing = AddItem(0, "missing");
		scene.Start();
		Wait(0.1f);

		// With four items, the order lists only 0, 1 and 2. The fourth item, whose id the XML
		// lacks, is named "?".
		Assert.Equal("Animációk", Menu(0).name);
		Assert.Equal("Második animáció", Menu(0).menuItems[1].name);
		Assert.Equal(new int[] { 0, 1, 2 }, Menu(0).menuItemsOrder);
		Assert.Equal("link1", related.GetLinkId());
		Assert.Equal("?", missing.name);

		scene.start.SendMessage("SetLanguage", new object[] { "en" });
		Wait(0.1f);
		Assert.Equal("Animations", Menu(0).name);
		Assert.NotNull(Drawn("Second animation"));
	}

	[Fact]
	public void ConvertsTextsForARightToLeftLanguage()
	{
		scene.start.SetActive(true);
		k.data.rightToLeftLanguages = new string[] { "hu" };
		scene.Start();
		Wait(0.1f);

		// With hu marked right-to-left, the shown names are reversed, as in kóicáminA, while
		// rawName keeps the text as written.
		Assert.Equal("kóicáminA", Menu(0).name);
		Assert.Equal("óicámina őslE", Menu(0).menuItems[0].name);
		Assert.Equal("Első animáció", Menu(0).menuItems[0].rawName);
	}

	[Fact]
	public void TakesTheItemsByPositionWhenTheXmlHasNoIds()
	{
		scene.Start();
		Wait(0.1f);
		kData.language.dataXML = kXML.Parse("<data><eventgui><menu title='M'><item button='A' /><item button='B' /></menu></eventgui></data>");
		Send("OnLanguageChanged");

		// With no ids in the XML, items take their texts by position: the second item gets B, and
		// the order is 0, 1.
		Assert.Equal("B", Menu(0).menuItems[1].name);
		Assert.Equal(new int[] { 0, 1 }, Menu(0).menuItemsOrder);
	}

	[Fact]
	public void DrawsItsItemsInOrderWithTheInactiveOnesDimmed()
	{
		Menu(0).settings.horizontalAlign = HorizontalAlign.Right;
		Menu(0).settings.useSeparator = true;
		Menu(0).menuItems[1].settings.icon = new Texture2D();
		Menu(0).menuItems[1].settings.icon.name = "icon";
		Menu(0).menuItems[1].settings.icon.width = Menu(0).menuItems[1].settings.icon.height = 16;
		scene.Start();
		Wait(0.1f);

		Assert.NotNull(Drawn("icon"));
		Assert.NotNull(Engine.screen.Find(control => control.style == "Panel Window Separator"));
		DrawnControl first = Drawn("Első animáció");
		DrawnControl second = Drawn("Második animáció");
		// The items are drawn top to bottom in order, with the inactive second item at half alpha.
		// Right alignment puts the window's right edge on the screen's.
		Assert.True(first.rect.y < second.rect.y);
		Assert.Equal(1f, first.alpha);
		Assert.Equal(0.5f, second.alpha);
		Assert.NotNull(Drawn("Animációk"));
		Assert.Equal(Screen.width, scene.menu.windowRect.right);
	}

	[Fact]
	public void DrawsTheLinkIconAndTheSubmenuArrowAndMirrorsTheAlignForRightToLeft()
	{
		AddSubmenu();
		Menu(0).settings.horizontalAlign = HorizontalAlign.Right;
		Menu(0).settings.horizontalAlignRTLMirror = true;
		scene.start.SetActive(true);
		k.data.rightToLeftLanguages = new string[] { "hu" };
		scene.Start();
		Wait(0.1f);

		// The related item gets a link icon and views gets a submenu arrow. In the right-to-left
		// language, the mirrored right alignment puts the window at x 0.
		Assert.NotNull(Drawn("Help ToolButton related"));
		Assert.NotNull(Engine.screen.Find(control => control.style == "Panel Window Submenu Icon"));
		Assert.Equal(0f, scene.menu.windowRect.x);
	}

	[Fact]
	public void HiddenItemsAreLeftOutUntilShownAgain()
	{
		scene.Start();
		Wait(0.1f);
		// Given a menu and an item id, HideMenuItem hides that item. Given only the menu index, it
		// shows the menu's items again.
		Send("HideMenuItem", "0", "anim2");
		Wait(0.1f);
		Assert.Null(Drawn("Második animáció"));

		Send("HideMenuItem", "0");
		Wait(0.1f);
		Assert.NotNull(Drawn("Második animáció"));
	}

	[Fact]
	public void AClickSelectsTheItemSaysItAndSwitchesThePlayer()
	{
		scene.Start();
		Wait(1);
		Click(Drawn("Második animáció"));
		Wait(0.1f);

		// The click speaks the name, which SpeechOutput prints as "Say:". It makes the clicked
		// item the only active one and switches the player to item 1, which is 6 s long.
		Assert.Contains("Say: Második animáció", output.ToString());
		Assert.True(Menu(0).menuItems[1].active);
		Assert.False(Menu(0).menuItems[0].active);
		Assert.Equal(1, scene.player.animationIndex);
		Assert.Equal(6f, scene.player.length);
	}

	[Fact]
	public void LockedButtonsIgnoreClicksAndTheDelayHoldsTheAction()
	{
		scene.Start();
		Wait(0.1f);
		Send("LockButtons", true);
		Click(Drawn("Második animáció"));
		// While the buttons are locked, the click changes nothing.
		Assert.False(Menu(0).menuItems[1].active);

		Send("LockButtons", false);
		// Sent directly, so the receiver gets the float 1 itself, not the object[] that Send would
		// pass. With a 1 s delay, the player is still on item 0 at 0.9 s and on item 1 by 1.1 s.
		scene.menuObject.SendMessage("SetActiveChangeDelay", 1f);
		Click(Drawn("Második animáció"));
		Wait(0.9f);
		Assert.Equal(0, scene.player.animationIndex);
		Wait(0.2f);
		Assert.Equal(1, scene.player.animationIndex);
	}

	[Fact]
	public void DeselectableItemsToggleAndAHandlerObjectGetsTheAction()
	{
		MenuHandler handler = (MenuHandler)scene.start.AddComponent(typeof(MenuHandler));
		Menu(0).settings.deselectableStates = true;
		Menu(0).settings.menuHandlerObject = scene.start;
		Menu(0).settings.menuHandlerFunction = "OnMenuItem";
		scene.Start();
		Wait(0.1f);
		Click(Drawn("Második animáció"));
		Wait(0.1f);
		// With deselectable states, the handler gets true and then false on a second click. While
		// a handler is set, the player stays on item 0.
		Assert.Equal(new object[] { 0, 1, true, null }, handler.received);

		Click(Drawn("Második animáció"));
		Wait(0.1f);
		Assert.Equal(new object[] { 0, 1, false, null }, handler.received);
		Assert.Equal(0, scene.player.animationIndex);
	}

	[Fact]
	public void ASubmenuOpensInAPanelAndFoldsOnASecondClick()
	{
		EventGUIMenuItemData views = AddSubmenu();
		Menu(0).settings.subMenuSettings.deselectableStates = true;
		scene.Start();
		Wait(0.1f);
		Click(Drawn("Nézetek"));
		Wait(0.1f);

		DrawnControl front = Drawn("Elölnézet");
		// The submenu panel opens on the menu window's right, its text lying past the window's
		// right edge minus 5.
		Assert.True(front.rect.x > scene.menu.windowRect.right - 5);
		Assert.True(Menu(1).menuItems[1].active);

		Click(Drawn("Nézetek"));
		Wait(0.1f);
		Assert.Null(Drawn("Elölnézet"));
	}

	[Fact]
	public void APanelOpensLeftAtTheScreenEdgeAndClosesOnAnAction()
	{
		AddSubmenu().settings.activeByDefault = true;
		Menu(0).settings.horizontalAlign = HorizontalAlign.Right;
		Menu(1).settings.subMenuSettings.closeOnAction = true;
		scene.Start();
		Wait(0.1f);
		Click(Drawn("Nézetek"));
		Wait(0.1f);
		// With right alignment the menu touches the screen's right edge, so the panel opens to its
		// left. closeOnAction folds the panel once front switches the player to item 1.
		Assert.True(Drawn("Elölnézet").rect.x < scene.menu.windowRect.x);

		Click(Drawn("Elölnézet"));
		Wait(0.1f);
		Assert.Equal(1, scene.player.animationIndex);
		Assert.Null(Drawn("Elölnézet"));
	}

	[Fact]
	public void SetMenuIndexShowsThatMenuAndActsOnItsItems()
	{
		AddSubmenu();
		Menu(1).settings.resetAtMenuChange = true;
		Menu(1).settings.actionAtMenuChange = true;
		Menu(1).menuItems[0].settings.activeByDefault = true;
		scene.Start();
		Wait(0.1f);
		Send("SetMenuIndex", "1");
		Wait(0.1f);

		// SetMenuIndex shows menu 1, titled Nézetek, in place of menu 0. With resetAtMenuChange
		// and actionAtMenuChange, its default item front acts at once and switches the player to
		// item 1.
		Assert.NotNull(Drawn("Nézetek"));
		Assert.NotNull(Drawn("Oldalnézet"));
		Assert.Null(Drawn("Első animáció"));
		Assert.Equal(1, scene.player.animationIndex);
	}

	[Fact]
	public void TheRelatedDialogOfALinkedItemGivesBackThePreviousItemOnClosing()
	{
		AddItem(0, "related");
		scene.Start();
		kLink link = new kLink();
		link.id = "link1";
		link.sceneId = "scene2";
		link.title = "A related scene";
		// The link is set after Start but before the click. Clicking related opens a dialog titled
		// with link1's title and leaves the item inactive.
		k.links.links = new kLink[] { link };
		Wait(0.1f);
		Click(Drawn("Kapcsolódó jelenet"));
		Wait(0.1f);
		Assert.False(Menu(0).menuItems[0].active);
		Assert.NotNull(Drawn("A related scene"));

		// No extra wait is needed: the dialog button hides the dialog and broadcasts
		// OnOpenRelatedDialogClosed with scene2 within the click's frame. After that the earlier
		// item 0 is active again and related is not.
		Click(Drawn("OK"));
		Assert.True(Menu(0).menuItems[0].active);
		Assert.False(Menu(0).menuItems[2].active);
	}

	[Fact]
	public void InTheEditorBuildsItsMenusFromTheHungarianXml()
	{
		Application.isPlaying = false;
		scene.menu.menu = new EventGUIMenuData[0];
		scene.start.AddComponent(typeof(kXML));
		scene.Start();
		Wait(0.2f);

		// With Application.isPlaying false and a kXML component added, Start rebuilds two menus
		// from the Hungarian XML.
		Assert.Equal(2, scene.menu.menu.Length);
		Assert.Equal("Nézetek", Menu(1).name);
		Assert.Equal("related", Menu(0).menuItems[2].id);
		Assert.Equal("Oldalnézet", Menu(1).menuItems[1].name);
	}

	[Fact]
	public void InTheEditorMovesOnDisbaleIntoOnDisable()
	{
		Application.isPlaying = false;
		TemplateEvent deprecated = new TemplateEvent();
		Menu(0).menuItems[1].onDisbale = new TemplateEvent[] { deprecated };
		scene.Start();

		// In the editor, the onDisbale events move into onDisable as the same instance, and
		// onDisbale is left empty.
		Assert.Same(deprecated, Menu(0).menuItems[1].onDisable[0]);
		Assert.Empty(Menu(0).menuItems[1].onDisbale);
	}
}
