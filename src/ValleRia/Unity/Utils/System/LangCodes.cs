/*
 * Constants holding two-letter ISO 639-1 language codes, all lowercase, with no region or script
 * part.
 */
namespace ValleRia.Unity.Utils.System
{
	public static class LangCodes
	{
		public const string Afrikaans		= "af";
		public const string Arabic			= "ar";
		public const string Basque			= "eu";
		public const string Belarusian		= "be";
		public const string Bulgarian		= "bg";
		public const string Catalan			= "ca";
		/// <summary>
		/// Chinese is plain "zh", so it cannot tell Simplified from Traditional script.
		/// </summary>
		public const string Chinese			= "zh";
		public const string Czech			= "cs";
		public const string Danish			= "da";
		public const string Dutch			= "nl";
		public const string English			= "en";
		public const string Estonian		= "et";
		public const string Faroese			= "fo";
		public const string Finnish			= "fi";
		public const string French			= "fr";
		public const string German			= "de";
		public const string Greek			= "el";
		/// <summary>
		/// Hebrew uses the current code "he" rather than the withdrawn "iw".
		/// </summary>
		public const string Hebrew			= "he";
		public const string Hungarian		= "hu";
		public const string Icelandic		= "is";
		public const string Indonesian		= "id";
		public const string Italian			= "it";
		public const string Japanese		= "ja";
		public const string Korean			= "ko";
		public const string Latvian			= "lv";
		public const string Lithuanian		= "lt";
		public const string Norwegian		= "nn";
		public const string Polish			= "pl";
		/// <summary>
		/// Portuguese is plain "pt" and names no regional variant.
		/// </summary>
		public const string Portuguese		= "pt";
		public const string Romanian		= "ro";
		public const string Russian			= "ru";
		public const string SerboCroatian	= "sr";
		public const string Slovak			= "sk";
		public const string Slovenian		= "sl";
		public const string Spanish			= "es";
		public const string Swedish			= "sv";
		public const string Thai			= "th";
		public const string Turkish			= "tr";
		/// <summary>
		/// Ukrainian is "uk", which is a language code and not the United Kingdom.
		/// </summary>
		public const string Ukrainian		= "uk";
		public const string Vietnamese		= "vi";
	}
}
