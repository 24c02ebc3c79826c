using System;
using UnityEngine;

public class kWindowDialogManager : MonoBehaviour
{
	public void ShowNarrationLoadingDialog(kPlayer player)
	{
		ShowDialog(kConstants.WDIALOG_NARRATION_LOADING_WINDOW, "Loading the narration...", "Play without narration", player.PlayWithoutNarration);
	}

	// Opens the dialog of that id, a new one unless it is open.
	public void ShowDialog(string id, string text, string buttonText, Action onButtonClick)
	{
		kWindowDialog dialog = GetWindowDialog(id);
		if (dialog == null)
		{
			dialog = (kWindowDialog)new GameObject(id).AddComponent(typeof(kWindowDialog));
			dialog.id = id;
			dialog.internalId = kWindowManager.windows.Length;
			kWindowManager.windows = (kCustomWindow[])kUtils.AddArrays(typeof(kCustomWindow), kWindowManager.windows, new kCustomWindow[] { dialog });
		}
		dialog.text = text;
		dialog.buttonText = buttonText;
		dialog.onButtonClick = onButtonClick;
		dialog.SetPosition((int)(Screen.width - dialog.width) / 2, Screen.height / 3);
		dialog.Show();
	}

	public kWindowDialog GetWindowDialog(string id)
	{
		foreach (kCustomWindow window in kWindowManager.windows)
		{
			if (window.id == id && window.enabled)
				return (kWindowDialog)window;
		}
		return null;
	}
}
