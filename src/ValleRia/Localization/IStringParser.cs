using System.Collections.Generic;

namespace ValleRia.Localization {


/// <summary>
/// Describes an interface for parsers for string content.
/// </summary>

public interface IStringParser : IParser {
	
	/// <summary>
	/// Parses content from a string into the dictionary.
	/// </summary>
	void ParseIntoDictionary (string _contentString, ILangDictionary _dic);
	void ParseIntoDictionary (string _contentString, ILangDictionary _dic, IList<string> _languages);
	
}

} // ValleRia.Localization
