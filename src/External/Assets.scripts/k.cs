/*
 * Awake adds every manager as a component of this one game object and stores each in a static
 * field, so other scripts reach them as k.data, k.events and the others. Start sets
 * kGlobals.sceneStarted.
 */
using UnityEngine;

// The start: creates the framework's managers and keeps them where every script finds them.
public class k : MonoBehaviour
{
	public static kData data;
	public static kEvents events;
	public static kControl control;
	public static kControlButtons controlButtons;
	public static kBar controlBar;
	public static kBar toolBar;
	public static kTextHint textHint;
	public static kDrawTool drawTool;
	public static kLinks links;
	public static kTextToSpeech textToSpeech;
	public static kSkinManager skinManager;
	public static kWindowDialogManager windowDialogManager;

	public void Awake()
	{
		data = (kData)gameObject.AddComponent(typeof(kData));
		events = (kEvents)gameObject.AddComponent(typeof(kEvents));
		control = (kControl)gameObject.AddComponent(typeof(kControl));
		controlButtons = (kControlButtons)gameObject.AddComponent(typeof(kControlButtons));
		controlBar = (kBar)gameObject.AddComponent(typeof(kBar));
		// The control bar and the tool bar are two separate kBar components on the same object,
		// told apart only by the field that holds each one.
		toolBar = (kBar)gameObject.AddComponent(typeof(kBar));
		textHint = (kTextHint)gameObject.AddComponent(typeof(kTextHint));
		drawTool = (kDrawTool)gameObject.AddComponent(typeof(kDrawTool));
		links = (kLinks)gameObject.AddComponent(typeof(kLinks));
		textToSpeech = (kTextToSpeech)gameObject.AddComponent(typeof(kTextToSpeech));
		skinManager = (kSkinManager)gameObject.AddComponent(typeof(kSkinManager));
		windowDialogManager = (kWindowDialogManager)gameObject.AddComponent(typeof(kWindowDialogManager));
	}

	public void Start()
	{
		kGlobals.sceneStarted = true;
	}
}
