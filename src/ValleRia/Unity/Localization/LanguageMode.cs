namespace ValleRia.Unity.Localization
{
	/// <summary>
	/// Where the language for an asset comes from.
	/// </summary>
	public enum LanguageMode
	{
		CurrentLang,// Choose asset from current language set in system
		DefaultLang,// Choose asset from default language, provided in dictionary
		CustomLang	// Choose asset from a custom-provided lang
	}
}
