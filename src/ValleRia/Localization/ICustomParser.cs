namespace ValleRia.Localization {

using System.Collections.Generic;


/// <summary>
/// Describes an interface for parsers of custom objects from a specific source.
/// </summary>

public interface ICustomParser : IParser {
	/// <summary>
	/// The overload with a language list parses only those languages.
	/// </summary>
	void ParseIntoDictionary (object _contentSource, ILangDictionary _dic);
	void ParseIntoDictionary (object _contentSource, ILangDictionary _dic, IList<string> _languages);
	
}

} // ValleRia.Localization
