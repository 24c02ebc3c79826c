/// <summary>
/// Shared static state. kGlobals holds flags set elsewhere, such as sceneStarted from k.Start and
/// fullScreen from kControl. kConstants holds dialog ids, protocol prefixes and fixed values, and
/// kLogMessages holds the animation player's error texts.
/// </summary>
public class kGlobals
{
	public static bool vr = false;
	public static bool fullScreen = false;
	public static bool sceneStarted = false;
	public static float skinSize = 1f;
}

public class kConstants
{
	public const string WDIALOG_NARRATION_LOADING_WINDOW = "WDIALOG_NARRATION_LOADING_WINDOW";
	public const string WDIALOG_RELATED_WINDOW = "WDIALOG_RELATED_WINDOW";
	public const int VERY_LARGE_INT = 999999;
	public const string PROTOCOL_FILE = "file://";
	public const string PROTOCOL_HTTP = "http://";
	public const string HELP_IMAGE_PREFIX = "Help";
	public const string TB_ID_RELATED = "related";
}

public class kLogMessages
{
	public const string ERR_ANIMATION_PLAYER_LENGTH = "Animation player: the current item has no length.";
	public const string ERR_ANIMATION_PLAYER_INVALID_ITEM = "Animation player: the current item has no animation attached.";
	public const string ERR_ANIMATION_PLAYER_INVALID_INDEX = "Animation player: the animation index is out of the list.";
}
