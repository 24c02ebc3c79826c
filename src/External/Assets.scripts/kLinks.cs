using System;
using UnityEngine;

[Serializable]
public class kLink
{
	public string id;
	public string sceneId;
	public string title;
}

// Links to related scenes: opening one shows the related dialog, whose closing is told to every object.
public class kLinks : MonoBehaviour
{
	public kLink[] links = new kLink[0];

	public void OpenLink(string id)
	{
		foreach (kLink link in links)
		{
			if (link.id == id)
				k.windowDialogManager.ShowDialog(kConstants.WDIALOG_RELATED_WINDOW, link.title, "OK", delegate { k.events.Broadcast("OnOpenRelatedDialogClosed", new object[] { link.sceneId }); });
		}
	}

	public string GetLinkIdBySceneId(string sceneId)
	{
		foreach (kLink link in links)
		{
			if (link.sceneId == sceneId)
				return link.id;
		}
		return null;
	}
}
