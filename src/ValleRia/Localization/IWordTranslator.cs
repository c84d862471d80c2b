namespace ValleRia.Localization {
/// <summary>
/// An interface that defines the method(s) for translating a lemma ID 
/// for a word into a translated word (based on certain arguments).
/// <br />
/// Intended for correct translation of plural words/lemma IDs.
/// </summary>
public interface IWordTranslator {
	
	/// <summary>
	/// Translates a word to its text counterpart in the current language.
	/// </summary>
	/// <returns>The text.</returns>
	/// <param name="_word">Word.</param>
	/// <param name="_fallback">The fallback if the word identifier is not found/not registered.</param>
	string GetText (string _word, string _fallback = null);
	/// <summary>
	/// Like GetText, but translates into the given language instead of the current one.
	/// </summary>
	string GetTextInLang (string _word, string _lang, string _fallback = null);
	
	
	/// <summary>
	/// The plural rule defaults to "cardinal", the same value as PluralConsts.PLURAL_TYPE_CARDINAL.
	/// </summary>
	string GetTextWithQuantity (string _word, float _quantity, string _pluralRule = "cardinal", string _fallback = null);
	string GetTextWithQuantityInLang (string _word, float _quantity, string _lang, string _pluralRule = "cardinal", string _fallback = null);
	
	/// <summary>
	/// Looks the word up within a domain.
	/// </summary>
	string GetTextForDomain (string _word, string _domain, string _fallback = null);
	
	string GetTextForDomainInLang (string _word, string _lang, string _domain, string _fallback = null);
	
	/// <summary>
	/// The plain version passes the objects by position, while the Named version uses named
	/// placeholders.
	/// </summary>
	string GetFormattedText (string _word, string _lang, params object[] _objects);
	string GetFormattedTextNamed (string _word, string _lang, params object[] _objects);


	/// <summary>
	/// Translates a lemma to its respective translation.
	/// </summary>
	/// <remarks>
	/// It is useful for lemmas that were retrieved manually in the process of access to 
	/// the dictioinaries data collection.
	/// </remarks>
	/// <returns>The text.</returns>
	/// <param name="_lemma">The lemma.</param>
	/// <param name="_fallback">The fallback if the translation is not found.</param>
	string GetText (Lemma _lemma, string _fallback = null);

	/// <summary>
	/// Returns the lemma ID for the quantity, not the translated text.
	/// </summary>
	string GetLemmaIDWithQuantity (string _word, string _lang, float _quantity, string _pluralType = PluralConsts.PLURAL_TYPE_CARDINAL);
}
	
}
