namespace ValleRia.Localization {
/// <summary>
/// Constants used throughout the l10n subsystem.
/// </summary>

public static class LocalizerConsts {

	/// <summary>
	/// The global domain is the empty string.
	/// </summary>
	public const string GLOBAL_DOMAIN = "";

	/// <summary>
	/// A domain key joins the word and domain with "::", with the word first; for example
	/// "title::menu".
	/// </summary>
	public const string DEFAULT_DOMAIN_SEPARATOR = "::";
	
	public const DomainConfiguration.FormatType DEFAULT_DOMAIN_FORMAT_TYPE = DomainConfiguration.FormatType.WordFirst;

	/// <summary>
	/// A marker that stands for a translation that was explicitly not found.
	/// </summary>
	public const string EXPLICIT_NOT_FOUND = "__not_found__";
}

}	// ValleRia.Localization
