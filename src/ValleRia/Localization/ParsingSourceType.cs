namespace ValleRia.Localization {

/// <summary>
/// Specifies the stages of parsing (the sort of the input passed to a parser). The main reason for having this
/// is to have the available object that exposes the parsing methods to expose distinct methods for each type.
/// </summary>

public enum ParsingSourceType {
	/// <summary>
	/// Each value selects the matching parser interface: string, stream, file path or custom.
	/// </summary>
	ContentString, 
	ContentStream, 
	FilePath,
	Custom
}

} // ValleRia.Localization
