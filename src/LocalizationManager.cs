/*
 * Loads one language's key-value texts from a JSON resource into a dictionary and answers lookups.
 * Initialize tries the requested language file and falls back to English when that file is absent
 * or loading throws. Value must only be called after Initialize.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LocalizationData {
	public LocalizationItem[] items;
}

[Serializable]
public class LocalizationItem {
	public string key;
	public string value;
}

public class LocalizationManager {
	private static string sDefaultFileName = "localizedText_";
	private static string sDefaultFileNameEN = sDefaultFileName+"en";
	public static LocalizationManager singleton;

	private Dictionary<string, string> localizedText;

	public static LocalizationManager GetInstance() {
		if(singleton == null) {
			singleton = new LocalizationManager();
		}
		return singleton;
	}

	/// <summary>
	/// Any earlier dictionary is replaced. A duplicate key makes Add throw, which lands in the
	/// catch, so the partial data is discarded and English is loaded from scratch.
	/// </summary>
	public void Initialize(string languageCode) {
		Debug.Log("Initialize with languageCode : "+languageCode);
		localizedText = new Dictionary<string, string>();
		try {
			if(!LoadLocalizedText(sDefaultFileName+languageCode)) {
				LoadLocalizedText(sDefaultFileNameEN);
			} 
		} catch(Exception e) {
			Debug.Log(e.Message);
			localizedText = new Dictionary<string, string>();
			LoadLocalizedText(sDefaultFileNameEN);
		}
	}
	/// <summary>
	/// Reads Resources/Localizations/ plus fileName; a missing or empty file returns false and adds
	/// nothing.
	/// </summary>
	public bool LoadLocalizedText(string fileName) {
		TextAsset fileText = (TextAsset) Resources.Load("Localizations/"+fileName, typeof(TextAsset));

		if(fileText != null && fileText.text != null && fileText.text.Length > 0) {
			string dataAsJson = fileText.text;
			LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);

			for (int i = 0; i < loadedData.items.Length; i++) {
				localizedText.Add (loadedData.items[i].key, loadedData.items[i].value);
			}

			Debug.Log("Data loaded, dictionary contains: " + localizedText.Count + " entries");
			return true;
		} else {
			Debug.Log("Cannot find file!");
			return false;
		}
	}

	/// <summary>
	/// Missing keys come back in brackets, so Value("PopupQuit") with no such entry returns
	/// "[PopupQuit]".
	/// </summary>
	public string Value(string key) {
		string returnString = "["+key+"]";
		if(localizedText.ContainsKey(key)) {
			returnString = localizedText[key];
		}
		return returnString;
	}
}
