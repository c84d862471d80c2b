using System.Collections.Generic;
using System.IO;

namespace ValleRia.Localization {


/// <summary>
/// Describes an interface for parsers for streams.
/// </summary>
public interface IStreamParser : IParser {
	
	/// <summary>
	/// Parses content from a stream into the dictionary.
	/// </summary>
	void ParseIntoDictionary (Stream _stream, ILangDictionary _dic);
	void ParseIntoDictionary (Stream _stream, ILangDictionary _dic, IList<string> _languages);
	
}

} // ValleRia.Localization
