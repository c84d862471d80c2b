namespace ValleRia.Localization {
/// <summary>
/// Defines a class that prvides access to parsers with a generic pass-object mechanism.
/// </summary>

public interface IParserFactory {
	/// <summary>
	/// Chooses a parser based on the given content source.
	/// </summary>
	IParser GetParser (object _contentSource);
}
	
}	// ValleRia.Localization
