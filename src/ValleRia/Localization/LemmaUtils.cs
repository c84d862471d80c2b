/*
 * Builds lemmas from one flat string that alternates language codes and texts, separated by a
 * delimiter.
 */
using System;
using System.Collections.Generic;

namespace ValleRia.Localization {

	public static class LemmaUtils {

		public const string DEFAULT_DELIMITER = "‡‡";

		public static Lemma CreateLemma(string _word, string _serialized, string _delimiter = DEFAULT_DELIMITER) {
			LocalizedString lString = CreateLocalizedString(_serialized, _delimiter);
			Lemma lemma = new Lemma(_word, lString);
			return lemma;
		}

		/// <summary>
		/// For example, "en‡‡Hello‡‡es‡‡Hola" gives en=Hello and es=Hola. A null input gives an
		/// empty LocalizedString, while an input with no delimiter gives null.
		/// </summary>
		public static LocalizedString CreateLocalizedString(string _serialized, string _delimiter = DEFAULT_DELIMITER) {
			if (_serialized == null) {
				return new LocalizedString();
			}

			string[] parts = _serialized.Split(new string[] { _delimiter }, StringSplitOptions.None);
			List<string> entries = new List<string>(parts);
			if (entries.Count < 2) {
				return null;
			}

			LocalizedString lString = new LocalizedString();
			// Steps by two, reading each language code together with the text that follows it.
			for (int i = 0; i < entries.Count; i += 2) {
				string lang = entries[i];
				string text = entries[i + 1];
				lString.AddTranslation(lang, text);
			}
			return lString;
		}

	}

}
