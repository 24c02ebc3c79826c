/*
 * Shows dialogs by id and keeps one kWindowDialog per id. The first request for an id creates its
 * game object, gives it the next internal id, and appends it to kWindowManager.windows. Every
 * request replaces the text, button text and action, centres the dialog horizontally a third of
 * the way down the screen, and shows it.
 */
using System;
using UnityEngine;

public class kWindowDialogManager : MonoBehaviour
{
	public void ShowNarrationLoadingDialog(kPlayer player)
	{
		ShowDialog(kConstants.WDIALOG_NARRATION_LOADING_WINDOW, "Loading the narration...", "Play without narration", player.PlayWithoutNarration);
	}

	// Opens the dialog of that id, made on its first opening.
	public void ShowDialog(string id, string text, string buttonText, Action onButtonClick)
	{
		kWindowDialog dialog = FindWindowDialog(id);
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
		kWindowDialog dialog = FindWindowDialog(id);
		// A dialog counts as open only while it is enabled, so after Hide this returns null even
		// though the dialog still exists.
		return dialog != null && dialog.enabled ? dialog : null;
	}

	kWindowDialog FindWindowDialog(string id)
	{
		foreach (kCustomWindow window in kWindowManager.windows)
		{
			if (window.id == id)
				return (kWindowDialog)window;
		}
		return null;
	}
}
