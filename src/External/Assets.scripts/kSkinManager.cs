/*
 * Broadcasts OnSkinChanged once at Start. It hands out Unity's current GUI skin and textures
 * loaded by name from Resources.
 */
using UnityEngine;

public class kSkinManager : MonoBehaviour
{
	public void Start()
	{
		k.events.Broadcast("OnSkinChanged", new object[0]);
	}

	public GUISkin GetCurrentGUISkin()
	{
		return GUI.skin;
	}

	public Texture2D LoadTextureFromSkin(string textureName)
	{
		return (Texture2D)Resources.Load(textureName);
	}
}
