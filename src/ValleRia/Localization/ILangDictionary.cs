using System;
using System.Collections;
using System.Collections.Generic;

using ValleRia.Logging;

using ValleRia.Localization;

namespace ValleRia.Localization {
	
/// <summary>
/// An interface that describes a dictionary that provides language support for words.
/// 
/// It supports both non-plural words and plural words. Earlier it did not support plural words but 
/// then it was decided to do so. There is no special access against non-plural words as they just have one translation
/// per language (yeah, I am looking at you ENGLISH)
/// </summary>

public interface ILangDictionary : ILemmaCollection, ILangCollection, ILangStateProvider, IWordTranslator {

	#region Logging
	/// <summary>
	/// Name of the dictionary, kept for logging.
	/// </summary>
	string Name { get; set; }
	#endregion
		
	/// <summary>
	/// Returns true if the specified string is valid identifier for a translation in the current language.
	/// <para/>
	/// Sample implementation:<code>
	///		return WordExists (_word, CurrentLang);
	///	</code>
	/// </summary>
	/// <param name="_word">A word.</param>
	/// <returns>True if the word has been registered in the current lang; Otherwise false.</returns>
	bool WordExistsInCurrentLang (string _word);
		
	
	/// <summary>
	/// Returns the text under the specified word in the default language.
	/// </summary>
	/// <param name="_word"> The word to translate.</param>
	/// <returns> The translated text.</returns>
	string GetTextInDefaultLang (string _word, string _fallback = null);

	
	/// <summary>
	/// Sets the function used when no translation is found; it takes two strings and returns a
	/// string.
	/// </summary>
	void SetFallbackFunc (Func<string, string, string> _func);

	Func<string, string, string> GetFallbackFunc ();


	/// <summary>
	/// The plural rule decides which lemma key is used for a given quantity.
	/// </summary>
	void SetPluralRule (IPluralRule _rule);


	/// <summary>
	/// The handler records missing entries, which GetMissingEntries then returns.
	/// </summary>
	void SetMissingEntryHandler (IMissingEntryHandler _handler);

	IList<MissingEntry> GetMissingEntries ();
	
	/// <summary>
	/// Raised when the language changes; it passes the dictionary and two language strings.
	/// </summary>
	event Action<ILangDictionary, string, string> OnLanguageChanged;
}
}
