namespace ValleRia.Localization {

using System.Collections.Generic;

/// <summary>
/// Describes an interface for parsers for file content.
/// </summary>

public interface IFileParser : IParser {
	/// <summary>
	/// Parses the file at the given path into the dictionary.
	/// </summary>
	void ParseIntoDictionary (string _filePath, ILangDictionary _dic);
	void ParseIntoDictionary (string _filePath, ILangDictionary _dic, IList<string> _languages);
}

} // ValleRia.Localization
