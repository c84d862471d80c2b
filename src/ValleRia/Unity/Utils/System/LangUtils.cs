using UnityEngine;
using System.Globalization;

namespace ValleRia.Unity.Utils.System
{
	/// <summary>
	/// Caches are filled lazily on first read and never reset, so a change of system language while
	/// running is not picked up.
	/// </summary>
	public static class LangUtils {
		private static string s_language = null;
		private static string s_thousandSeparator = null;
		private static NumberFormatInfo s_numberFormatInfo = null;

		/// <summary>
		/// Gets the current Unity language in ISO 639-1 format: http://en.wikipedia.org/wiki/ISO_639-1
		/// </summary>
		/// <value>The language code.</value>
		public static string LanguageCode {
			get {
				// A null cache means not yet computed; GetLanguageCode never returns null, so this
				// runs only once.
				if (s_language == null)
					s_language = GetLanguageCode();
				return s_language;
			}
		}

		/// <summary>
		/// Gets the thousands separator for this language.
		/// </summary>
		/// <value>The thousands separator.</value>
		public static string ThousandsSeparator {
			get {
				if (s_thousandSeparator == null)
					s_thousandSeparator = GetThousandsSeparator();
				return s_thousandSeparator;
			}
		}

		/// <summary>
		/// Gets the number format info.
		/// </summary>
		/// <value>The number format info.</value>
		public static NumberFormatInfo NumberFormat {
			get {
				if (s_numberFormatInfo == null)
					s_numberFormatInfo = GetNumberFormatInfo();

				return s_numberFormatInfo;
			}
		}

		/// <summary>
		/// Gets the language code.
		/// </summary>
		/// <returns>The language code.</returns>
		public static string GetLanguageCode()
		{
			// Languages not listed, and Unknown, fall back to "en", which also gives the ","
			// thousands separator.
			switch (UnityEngine.Application.systemLanguage)
			{
			case SystemLanguage.Afrikaans: return "af";
			case SystemLanguage.Arabic: return "ar";
			case SystemLanguage.Basque: return "eu";
			case SystemLanguage.Belarusian: return "be";
			case SystemLanguage.Bulgarian: return "bg";
			case SystemLanguage.Catalan: return "ca";
			case SystemLanguage.Chinese: return "zh";
			case SystemLanguage.Czech: return "cs";
			case SystemLanguage.Danish: return "da";
			case SystemLanguage.Dutch: return "nl";
			case SystemLanguage.English: return "en";
			case SystemLanguage.Estonian: return "et";
			case SystemLanguage.Faroese: return "fo";
			case SystemLanguage.Finnish: return "fi";
			case SystemLanguage.French: return "fr";
			case SystemLanguage.German: return "de";
			case SystemLanguage.Greek: return "el";
			case SystemLanguage.Hebrew: return "he";
			case SystemLanguage.Hungarian: return "hu";
			case SystemLanguage.Icelandic: return "is";
			case SystemLanguage.Indonesian: return "id";
			case SystemLanguage.Italian: return "it";
			case SystemLanguage.Japanese: return "ja";
			case SystemLanguage.Korean: return "ko";
			case SystemLanguage.Latvian: return "lv";
			case SystemLanguage.Lithuanian: return "lt";
			// Norwegian maps to "nn", and GetThousandsSeparator matches on that same code; change
			// both together.
			case SystemLanguage.Norwegian: return "nn";
			case SystemLanguage.Polish: return "pl";
			case SystemLanguage.Portuguese: return "pt";
			case SystemLanguage.Romanian: return "ro";
			case SystemLanguage.Russian: return "ru";
			case SystemLanguage.SerboCroatian: return "sr";
			case SystemLanguage.Slovak: return "sk";
			case SystemLanguage.Slovenian: return "sl";
			case SystemLanguage.Spanish: return "es";
			case SystemLanguage.Swedish: return "sv";
			case SystemLanguage.Thai: return "th";
			case SystemLanguage.Turkish: return "tr";
			case SystemLanguage.Ukrainian: return "uk";
			case SystemLanguage.Vietnamese: return "vi";
			case SystemLanguage.Unknown:
			default:
				return "en";
			}
		}

		/// <summary>
		/// Gets the thousands separator for a particular language.
		/// This is based off the research found at http://en.wikipedia.org/wiki/Decimal_mark.
		/// </summary>
		/// <returns>The thousands separator.</returns>
		private static string GetThousandsSeparator()
		{
			// Use a space as the default seperator because it's commonly used in many non-English languages
			string separator = " ";

			// Matches the codes produced by GetLanguageCode; a code missing from both groups keeps
			// the space separator.
			switch (LanguageCode) {
			case "it": // Italian
			case "nn": // Norwegian
			case "es": // Spanish
			case "ca": // Catalan
			case "el": // Greek
			case "pt": // Portuguese
			case "da": // Danish
			case "de": // German
			case "id": // Indonesian
			case "nl": // Dutch
			case "ro": // Romanian
			case "ru": // Russian
			case "sl": // Slovene
			case "tr": // Turkish
				separator = ".";
				break;

			case "en": // English
			case "th": // Thai
			case "zh": // Chinese
			case "he": // Hebrew
			case "ja": // Japanese
			case "ko": // Korean
				separator = ",";
				break;
				// All of the other languages use the space character or simply don't use a thousands separator
			}

			return separator;
		}

		/// <summary>
		/// Gets the number format info based on current language.
		/// </summary>
		/// <returns>The number format info.</returns>
		private static NumberFormatInfo GetNumberFormatInfo()
		{
			// Cloned so the shared invariant culture is not modified; the decimal mark becomes ","
			// where the group separator is ".", and stays "." otherwise.
			NumberFormatInfo n = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
			n.NumberGroupSeparator = ThousandsSeparator;
			if (n.NumberGroupSeparator == ".")
				n.NumberDecimalSeparator = ",";

			return n;
		}

	}
}
