namespace ValleRia.Localization {
///<summary>
/// A simple interface for an additional to the WordToTranslationDictionary interface for 
/// post-processing the ITranslationSource translation of a word (or the passed argument, if no 
/// translation was found), and returning another text that is then passed onto the client.
/// <br />
/// Implementing classes are used for tasks like abv replacement, special symbol replacement, etc.
/// </summary>
public interface ITranslationProcessor {
	/// <summary>
	/// Runs after the lookup, and gets the word itself when no translation was found.
	/// </summary>
	string ProcessTranslation (string _translation, string _lang, string _word)
	;
}
}	// ValleRia.Localization
