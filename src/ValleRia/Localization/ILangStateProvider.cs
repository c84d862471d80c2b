namespace ValleRia.Localization {
/// <summary>
/// Provides understanding of current dictionary state.
/// Intended to be used for easier information storage of a <see cref="ILangDictionary " />.
/// </summary>

public interface ILangStateProvider {

	/// <summary>
	/// Gets or sets the current language.
	/// </summary>
	/// <remarks>
	/// If the language is already in use, nothing should happen. Otherwise 
	/// the following pseudocode can be used:<code>	
	/// var oldLang = Language;
	/// if (HasLanguage(newLang) {
	/// 	CurrentLang = newLang;
	///		NotifyChange (oldLang, newLang);
	///	} else {
	///		Error //language not yet declared
	///	}
	/// </code>
	/// 
	/// <example>
	/// If a dictionary does not have languages registered throughout its lifecycle, CurrentLang
	/// will return null.
	/// </example>
	/// </remarks>
	string CurrentLang { get; set;}
	
	
	/// <summary>
	/// Gets or sets the default language.
	/// </summary>
	/// <remarks>
	/// If the language is already set to the same value, nothing should happen. Otherwise 
	/// the following pseudocode can be used:<code>
	/// if (HasLanguage (newDefaultLang) {
	/// 	DefaultLang = newDefaultLang;
	///	} else {
	///		Error //language not yet declared
	///	}
	/// </code>
	/// </remarks>
	string DefaultLang { get; set;}
}
}
