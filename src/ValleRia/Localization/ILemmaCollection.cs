using System.Collections.Generic;

namespace ValleRia.Localization {

/// <summary>
/// Describes a collection of lemmas.
/// </summary>
/// <remarks>
/// A lemma may implement different interfaces for different types
/// of translatable objects, e.g. <see cref="ITranslation" /> (if 
/// plural rules are not supported), <see cref="IPluralRule" /> and 
/// <see cref="ITranslation" />, etc.
/// 
/// An implementing class is responsible for figuring out the runtime
/// type of the translatable object.
/// </remarks>
public interface ILemmaCollection {
	
	/// <summary>
	/// Adds a lemma to the dictionary.
	/// </summary>
	/// <param name="_lemma">The lemma. </param>
	void AddLemma (Lemma _lemma);

	/// <summary>
	/// Creates a lemma from the arguments passed and adds it to the dictionary.
	/// </summary>
	/// <param name="_word">The word.</param>
	/// <param name="_lstr">The localized string.</param>
	void AddLemma (string _word, ILocalizedString _lstr);
	
	/// <summary>
	/// Removes the lemma with the specified word.
	/// </summary>
	/// <param name="_word">The word.</param>
	/// <returns>True if the lemma was removed, False otherwise. </returns>
	bool RemoveLemma (string _word);
	
	/// <summary>
	/// Removes all lemmas in a dictionary.
	/// </summary>
	void RemoveAllLemmas ();
	
	/// <summary>
	/// Removes all translations with the specified language code from every lemma-ITranslation.
	/// </summary>
	/// <param name="_lang">The language.</param>
	void RemoveLanguageFromAllLemmas (string _lang);
	
	/// <summary>
	/// Checks whether a word has been registered in the dictionary.
	/// </summary>
	/// <param name="_word">The word string.</param>
	/// <returns>True if the dictionary contains such a word, False if it does not.</returns>
	bool WordExists (string _word);
	
	/// <summary>
	/// Checks whether a lemma with the specified word exists AND has translations for the 
	/// specified language.
	/// <br />
	/// Looks at all lemmas.
	/// </summary>
	/// <param name="_word">The word.</param>
	/// <param name="_lang">The language.</param>
	/// <returns> True if the dictionary contains such a word and the word has a translation for the specified language,
	///  False if the word is not found in any lemma or the test for language fails.</returns>
	bool WordExists (string _word, string _lang);
	
	/// <summary>
	/// Gets the lemma with the specified word.
	/// </summary>
	/// <param name="_word">The word.</param>
	/// <returns>The lemma or null.</returns>
	Lemma GetLemma (string _word);
	
	/// <returns>A list of all words registered in the dictionary.</returns>
	IList<string> AllWords { get; }
	
	/// <summary>
	/// Number of registered words.
	/// </summary>
	int TotalWords { get; }
}
	
}	// ValleRia.Localization
