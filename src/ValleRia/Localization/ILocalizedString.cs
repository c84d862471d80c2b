using System.Collections.Generic;

namespace ValleRia.Localization {

/// <summary>
/// A localized string object.
/// <br />
/// A wrapper around such objects across different runtimes/under different circumstances, e.g. 
/// Flash ITextFormat, OpenFL localization, Unity3D, etc.
/// </summary>

public interface ILocalizedString {
	
	/// <summary>
	/// A link to the object (non-local or not part of the SW stl subsystem) that provides
	/// the language specific translations for a certain word/phrase.
	/// </summary>
	string GetTranslation (string _lang);
	/// <summary>
	/// Adds a translation for one language of this string.
	/// </summary>
	void AddTranslation (string _lang, string _translation);
	bool RemoveTranslation (string _lang);
	bool HasLanguage (string _lang);
	IList<string> Languages { get; }
}

}	// ValleRia.Localization
