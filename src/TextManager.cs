/*
 * Holds two translation tables built from one XML dictionary resource: UI text and word-game text,
 * each of which can be in its own language. For each entry node, loading takes the child element
 * named after the language code and keys it by the entry's first attribute. The async path loads
 * the resource with Resources.LoadAsync, hands parsing to ThreadedCallback and polls IsDone each
 * frame before calling cb. Translate reads the UI table and turns [p] and [n] markers into line
 * breaks; TranslateForWordGames and GetRandomGameTip read the words table.
 */
using UnityEngine;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using ValleRia.PersistentStorage;

public static class TextManager 
{
	static string [] allLanguages = null;

	private static Dictionary <string, string> loadedLanguage = new Dictionary <string, string> (2000);
	private static Dictionary <string, string> loadedWordsLanguage = new Dictionary<string, string> (2000);

	private static string currentLanguage = "en";
	private static string currentWordsLanguage = "en";
	
	private const string kLangUI = "language_ui";
	private const string kLangWords = "language_words";
	
	private static bool languageLoaded = false;
	private static bool wordsLanguageLoaded = false;
	
	public static string errorTranslatingWords => "ErrorTranslatingWords";

	public static string errorTranslating => "ErrorTranslating";

	public static bool IsLanguageLoaded()
	{
		return languageLoaded;
	}
	
	public static bool IsWordsLanguageLoaded()
	{
		return wordsLanguageLoaded;
	}
	
	public static void SetCurrentWordsLang(string lang)
	{
		SetCurrentLang(lang, true);
	}
	
	public static void SetCurrentLang(string lang)
	{
		SetCurrentLang(lang, false);
	}
	
	public static IEnumerator SetCurrentLangsAsync (System.Action cb, string lang, bool words)
	{
		if (words) {
			Debug.Log ("Lang words old: " + currentWordsLanguage + " Lang words new: " + lang + " | Loaded async");
			currentWordsLanguage = lang;
			ValleRia.Core.SW.Storage.Set(kLangWords, lang);
		} else {
			Debug.Log ("Lang old: " + currentLanguage + " Lang new: " + lang + " | Loaded async");
			currentLanguage = lang;
			ValleRia.Core.SW.Storage.Set(kLangUI, lang);
		}
		
		PlayerPrefs.Save ();
		
		ResourceRequest request = Resources.LoadAsync ("Common/dat/dictionary", typeof(TextAsset));
		yield return request;

		TextAsset file = (TextAsset)request.asset;

		ThreadedCallback <string, bool, string> loadingThread = new ThreadedCallback<string, bool, string>();
		// The three-argument overload gets the text already read, so it neither loads the resource
		// again nor stores the language a second time.
		loadingThread.callback = SetCurrentLang;
		loadingThread.param1 = lang;
		loadingThread.param2 = words;
		loadingThread.param3 = file.text;
		loadingThread.Start(); 

		while (!loadingThread.IsDone)
		{
			yield return null;
		}

		if (cb != null)
			cb.Invoke ();
	}

	private static void SetCurrentLang (string lang, bool words)
	{
		SetCurrentLang(lang, words, null);
	}

	private static void SetCurrentLang (string lang, bool words, string textFile = null)
	{
		allLanguages = Vars.i.GetStringArray ("all_languages_string");
		bool loadFile = false;
		
		// With no text passed in, the resource is loaded synchronously, and the language is also
		// stored below.
		if(string.IsNullOrEmpty(textFile))
		{
			loadFile = true;
			TextAsset text = Resources.Load("Common/dat/dictionary") as TextAsset;
			textFile = text.text;
		}
		
		// The flag stays false while parsing, and lookups keep using the previous table until it
		// is replaced at the end.
		if (!words)
			languageLoaded = false;
		else
			wordsLanguageLoaded = false;

		Debug.Log ("Parsing XML text");
		XmlDocument doc = new XmlDocument ();
		doc.XmlResolver = null;
		doc.LoadXml (textFile);
		
		Dictionary <string,string> dict = new Dictionary <string, string> (2000);
		// ChildNodes[1] is taken as the root element, so exactly one node is expected before it.
		Debug.Log("Looking for data in dictionary.xml: " + doc.ChildNodes[1].ChildNodes.Count + " nodes to go.");

		if (loadFile)
		{
			if(words)
			{
				Debug.Log("Lang b: " + currentWordsLanguage + " Lang n: " + lang );
	            currentWordsLanguage = lang;
	            ValleRia.Core.SW.Storage.Set(kLangWords, lang);
			}
			else
			{
	            currentLanguage = lang;
				ValleRia.Core.SW.Storage.Set(kLangUI, lang);
			}
		}
		
		XmlNode textNode = doc.ChildNodes [1];		
		int i = 0;
		string translation = string.Empty;
		string id = null;

		foreach (XmlNode node in textNode)
		{ 
			try
			{
				translation = string.Empty;
			
				foreach(XmlNode langNode in node.ChildNodes)
				{
					// Only the first child whose name equals the language code is used; an entry
					// without one is left out, and Translate then returns the fallback for that
					// id.
					if (langNode.Name.Equals(lang))
					{
						translation = langNode.InnerText;
						id = node.Attributes[0].InnerText;
						// A repeated id makes Add throw; the catch logs it and keeps the first
						// translation.
						dict.Add(id, translation);
						break;
					}
				}
			}
			catch (System.Exception e)
			{
				ValleRia.Logging.Logger.Error("Error loading lemma '" + id + "' from the dictionary: " + e.Message);
			}
		}

		doc = null;

		// The whole table is swapped in with one assignment.
		if (!words)
		{
			loadedLanguage = dict;
			languageLoaded = true;
		}
		else
		{
			loadedWordsLanguage = dict;
			wordsLanguageLoaded = true;
		}
	}
	
	public static string Translate (string _id, string _fallback)
	{
		string translation;
		if (loadedLanguage.TryGetValue(_id, out translation))
		{
			return ReplaceStandardNotation(translation);
		}

		ValleRia.Logging.Logger.Warning("Entry does not exist in dictionary:" + _id);
		return _fallback;
	}

	public static string Translate(string _id)
	{
		string result = Translate(_id, null);
		// Missing ids come back as visible text; for example, an unknown btnGreat gives
		// [err:btnGreat].
		return result ?? $"[err:{_id}]";
	}

	public static string TranslateForWordGames (string id)
	{
		string	translation;
		if(loadedWordsLanguage.TryGetValue(id, out translation))
		{
			// Word translations are returned without the [p] and [n] replacement.
			return translation;
		}

		ValleRia.Logging.Logger.Warning("Word entry does not exist in dictionary:" + id);
		return errorTranslatingWords;
	}
	
	private static string ReplaceStandardNotation(string _msg)
	{
		return _msg.Replace(@"[p]", "\n\n").Replace(@"[n]", "\n");
	}

	public static string GetCurrentLanguage ()
	{
		// Reads the stored choice, not currentLanguage, and falls back to the configured
		// default_language when nothing is stored.
		return ValleRia.Core.SW.Storage.Get(kLangUI, Vars.i.GetString ("default_language"));
	}

	public static string GetCurrentWordsLanguage ()
	{
		return ValleRia.Core.SW.Storage.Get(kLangWords, Vars.i.GetString ("default_language"));
	}
	
	public static string GetRandomGameTip(string _gameID)
	{
		IList<string> tips = new List<string>();
		string gameName = MinigameInfo.GetName(_gameID);

		int numTips = Vars.i.GetInt("minigame_countdown_num_tips");

		for (int index = 0; index < numTips; ++index)
		{
			string tipID = string.Format("tip_{0}", index + 1);

			if (loadedWordsLanguage.ContainsKey(tipID))
			{
				string tip = loadedWordsLanguage[tipID];

				// Tips tip_1 to tip_N are stored as game|text; an entry with exactly one bar whose
				// left side starts with the game's name is kept, and null is returned when none
				// match.
				string[] tipData = tip.Split('|');

				if (tipData.Length == 2)
				{
					if (tipData[0].StartsWith(gameName))
					{
						tips.Add(tipData[1]);
					}
				}
			}
		}

		if (tips.Count > 0)
		{
			int rnd = Random.Range(0, tips.Count);
			return tips[rnd];
		}

		return null;
	}
}
