namespace ValleRia.Localization {

/// <summary>
/// An interface that describes a parser.
/// </summary>

public interface IParser {
	/// <summary>
	/// CustomSourceTypeID is used only when SourceType is Custom.
	/// </summary>
	ParsingSourceType SourceType { get; }
	string CustomSourceTypeID { get; } //for type is parser.Custom can be used for indexing parsers for different source types
}
}	// ValleRia.Localization
