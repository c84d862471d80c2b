using System.Collections.Generic;

namespace ValleRia.Localization {

/// <summary>
/// An interface that defines a collection of known languages.
/// </summary>

public interface ILangCollection {
	
	/// <summary>
	/// Registers a language. If language already exists, nothing is done.
	/// </summary>
	/// <param name="_lang">A language code for the language.</param>
	void AddLanguage (string _lang);
	
	/// <summary>
	/// Removes the language with the specified code.
	/// </summary>
	/// <param name="_lang">A language code for the lnaguage to remove.</param>
	/// <returns>True if removal was successful; False if the language was not found.</returns>
	bool RemoveLanguage (string _lang);
	
	/// <summary>
	/// Checks whether a language has been recognized by this component.
	/// </summary>
	/// <param name="_lang">A language code for the check.</param>
	/// <returns>True if the dictionary is aware of the language; False if it is not.</returns>
	bool HasLanguage (string _lang);
	
	/// <summary>
	/// Lists the registered language codes.
	/// </summary>
	IList<string> Languages {get;}
}

}	// ValleRia.Localization
