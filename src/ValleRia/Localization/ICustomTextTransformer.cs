using ValleRia.Localization;

namespace ValleRia.Localization {
/// <summary>
/// Transforms a translation into another custom defined string.
/// </summary>
public interface ICustomTextTransformer {
	/// <summary>
	/// Same signature as the TextTransformFunc delegate below.
	/// </summary>
	string TransformCustom (string _translation, string _wordID, string _language);
}

/// <summary>
/// Delegate form of TransformCustom, taking the translation, word ID and language.
/// </summary>
public delegate string TextTransformFunc (string _translation, string _wordID, string _language);
	
}	// ValleRia.Localization
