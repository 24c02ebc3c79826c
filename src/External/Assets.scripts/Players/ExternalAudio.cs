/*
 * Keeps one ExternalAudioLanguageData per language id, so a language loaded once reuses its clip
 * without a second request. Load starts the LoadAudio coroutine only while the current language's
 * data is not yet available. On success, LoadAudio stores the clip, may set it on the sibling
 * AudioSource, and broadcasts OnExternalLoaded. On failure, it records the URL and broadcasts
 * OnExternalLoadError.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExternalAudioLanguageData
{
	public bool available;
	public AudioClip clip;

	public void CreateDummyClip(float seconds)
	{
		// Creates a mono clip of seconds × 44100 samples at 44.1 kHz; for example, 2.5 s gives
		// 110250 samples.
		clip = AudioClip.Create("dummy", (int)(seconds * 44100), 1, 44100, false);
	}
}

// The narration of the AudioSource beside it, loaded per language from the language's audio folder.
public class ExternalAudio : MonoBehaviour
{
	public string file;

	protected Dictionary<string, ExternalAudioLanguageData> languageData = new Dictionary<string, ExternalAudioLanguageData>();
	protected string failedURL;

	public ExternalAudioLanguageData GetLanguageData(string id)
	{
		if (!languageData.ContainsKey(id))
			languageData[id] = new ExternalAudioLanguageData();
		return languageData[id];
	}

	public string GetURL()
	{
		return kConstants.PROTOCOL_FILE + Application.dataPath + "/External Data/languages/" + kData.language.id + "/audio/" + file;
	}

	// Loads the narration of the current language, or takes it from what was loaded before.
	public void Load(bool setClip)
	{
		ExternalAudioLanguageData data = GetLanguageData(kData.language.id);
		failedURL = null;
		if (!data.available)
			StartCoroutine(LoadAudio(data, GetURL(), setClip));
		else if (setClip)
			SetAudioClip(data.clip);
	}

	IEnumerator LoadAudio(ExternalAudioLanguageData data, string url, bool setClip)
	{
		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			data.clip = www.audioClip;
			data.available = true;
			// GetURL is rebuilt from the current language here. A clip that finishes loading after
			// the language changed is still cached under its own language, but it is not put on
			// the AudioSource.
			if (setClip && url == GetURL())
				SetAudioClip(data.clip);
			k.events.Broadcast("OnExternalLoaded", new object[] { this, url });
		}
		else
		{
			failedURL = url;
			Debug.LogError(www.error);
			k.events.Broadcast("OnExternalLoadError", new object[] { this, url });
		}
	}

	public bool IsLoaded()
	{
		return GetLanguageData(kData.language.id).available;
	}

	// Loaded, or failed to load.
	public bool IsCompleted()
	{
		// A failure counts only when it matches the current language's URL, and Load clears
		// failedURL, so a new attempt is not complete until it loads or fails again.
		return IsLoaded() || failedURL == GetURL();
	}

	public void SetAudioClip(AudioClip clip)
	{
		((AudioSource)GetComponent(typeof(AudioSource))).clip = clip;
	}
}
