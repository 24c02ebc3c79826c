/*
 * Awake sets the static language id to the default straight away, before any data loads. Start,
 * and SetLanguage with the id as its first parameter, then load that language's data.xml in a
 * coroutine. Only a successful load replaces the whole kLanguage object and broadcasts
 * OnLanguageChanged. A failed load logs the error and keeps the previous language.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class kLanguage
{
	public string id;
	public XMLNode dataXML;
}

// The language's data: loads its data XML and tells every object when the language changes.
public class kData : MonoBehaviour
{
	public static kLanguage language = new kLanguage();

	public string defaultLanguage = "hu";
	public string[] rightToLeftLanguages = new string[] { "ar", "he", "fa" };

	public void Awake()
	{
		language = new kLanguage();
		language.id = defaultLanguage;
	}

	public void Start()
	{
		StartCoroutine(LoadLanguage(defaultLanguage));
	}

	public void SetLanguage(object[] _params)
	{
		StartCoroutine(LoadLanguage((string)_params[0]));
	}

	public bool IsRightToLeft()
	{
		// For example, the id "he" is right to left and "hu" is not.
		return Array.IndexOf(rightToLeftLanguages, language.id) >= 0;
	}

	IEnumerator LoadLanguage(string id)
	{
		string url = kConstants.PROTOCOL_FILE + Application.dataPath + "/External Data/languages/" + id + "/data/data.xml";
		WWW www = new WWW(url);
		yield return www;
		if (String.IsNullOrEmpty(www.error))
		{
			kLanguage loaded = new kLanguage();
			loaded.id = id;
			loaded.dataXML = kXML.Parse(www.text);
			language = loaded;
			k.events.Broadcast("OnLanguageChanged", new object[] { id });
		}
		else
			Debug.LogError(www.error);
	}
}
