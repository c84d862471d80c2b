namespace ValleRia.Localization {

/// <summary>
/// Describes a plural rule.
/// </summary>
public interface IPluralRule {
	
	/// <summary>
	/// An abstract method for retrieving the translation depending on the quanitity argument.
	/// </summary>
	/// <returns>The word key.</returns>
	/// <param name="_word">Word.</param>
	/// <param name="_lang">Language.</param>
	/// <param name="_quantity">Quantity.</param>
	/// <param name="_pluralType">Plural type.</param>
	string GetWordKey (string _word, string _lang, float _quantity, string _pluralType);


}
}
