/*
 * Builds the scene's objects in code. The constructor points Application.dataPath at the project's
 * Assets folder, adds the k component, fills a kAnimationPlayer with two autoplaying items, and
 * gives an EventGUI menu two items. When either menu item is enabled, a TemplateEvent calls
 * SetAnimationIndex on the player object with that item's index. Start activates the objects in a
 * fixed order: the k object first, whose managers the other scripts reach through k's static
 * fields, then the item objects, the player and the menu.
 */
using System;
using System.IO;
using UnityEngine;

// The scene as Unity would load it: the k start, an animation player with two items (the first
// narrated) and a menu whose items switch the player's item. Built inactive; Start activates it.
public class Scene
{
	public GameObject start = Inactive("k");
	public GameObject playerObject = Inactive("Player");
	public GameObject menuObject = Inactive("Menu");
	public GameObject[] itemObjects = new GameObject[] { Inactive("Animation1"), Inactive("Animation2") };
	public kAnimationPlayer player;
	public EventGUI menu;

	public Scene()
	{
		// This goes four folders up from the build output folder. kData and ExternalAudio build
		// their file URLs from this path.
		Application.dataPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src/Assets"));
		start.AddComponent(typeof(k));

		player = (kAnimationPlayer)playerObject.AddComponent(typeof(kAnimationPlayer));
		// The clips last 10 s and 6 s. A null narration leaves the second item with no sounds.
		player.animationList = new AnimationListItem[] { Item(itemObjects[0], "anim1", 10f, "narration1.wav"), Item(itemObjects[1], "anim2", 6f, null) };
		player.width = 400;
		player.windowRect = new Rect(312, 720, 400, 30);

		menu = (EventGUI)menuObject.AddComponent(typeof(EventGUI));
		menu.menu[0] = new EventGUIMenuData();
		menu.menu[0].settings.resetAtStart = true;
		menu.menu[0].settings.preservedStates = true;
		// Each menu item's id matches its clip name, and the second argument is the player index,
		// passed as a string parameter.
		menu.menu[0].menuItems = new EventGUIMenuItemData[] { MenuItem("anim1", "0"), MenuItem("anim2", "1") };
		menu.menu[0].menuItems[0].settings.activeByDefault = true;
		menu.SetPosition(10, 10);
	}

	public void Start()
	{
		foreach (GameObject gameObject in new GameObject[] { start, itemObjects[0], itemObjects[1], playerObject, menuObject })
			gameObject.SetActive(true);
	}

	static GameObject Inactive(string name)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
	}

	static AnimationListItem Item(GameObject itemObject, string clipName, float length, string narration)
	{
		AnimationListItem item = new AnimationListItem();
		item.autoplay = true;
		Animation animation = (Animation)itemObject.AddComponent(typeof(Animation));
		AnimationClip clip = new AnimationClip();
		clip.name = clipName;
		clip.length = length;
		animation.clip = clip;
		item.animations = new Animation[] { animation };
		if (narration != null)
		{
			item.sounds = new AudioSource[] { (AudioSource)itemObject.AddComponent(typeof(AudioSource)) };
			((ExternalAudio)itemObject.AddComponent(typeof(ExternalAudio))).file = narration;
		}
		return item;
	}

	/// <summary>
	/// It is not static because it needs this instance's playerObject as the event target.
	/// </summary>
	EventGUIMenuItemData MenuItem(string id, string animationIndex)
	{
		EventGUIMenuItemData menuItem = new EventGUIMenuItemData();
		menuItem.id = id;
		menuItem.onEnable = new TemplateEvent[] { new TemplateEvent() };
		menuItem.onEnable[0].target = playerObject;
		menuItem.onEnable[0].function = "SetAnimationIndex";
		menuItem.onEnable[0].parameters = new string[] { animationIndex };
		return menuItem;
	}
}
