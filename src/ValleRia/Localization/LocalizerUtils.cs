/*
 * Helpers for building domain-qualified keys and filling named placeholders.
 */
using System;

namespace ValleRia.Localization {

	public static class LocalizerUtils {

		/// <summary>
		/// An empty domain returns the word unchanged; otherwise the word and domain are combined
		/// through DomainConfig.StringFormat.
		/// </summary>
		public static string GetEntryKeyForDomain(string _word, string _domain = "") {
			if (_domain == string.Empty) {
				return _word;
			}
			return string.Format(LocalizerConfig.DomainConfig.StringFormat, _word, _domain);
		}

		/// <summary>
		/// Arguments alternate name and value. Each name is formatted through
		/// NamedPlaceholderFormat, and every occurrence of the result is replaced. A trailing name
		/// with no value is ignored.
		/// </summary>
		public static string GetFormattedTextNamed(string _translated, params object[] _objects) {
			for (int i = 0; i < _objects.Length; i += 2) {
				if (i + 1 >= _objects.Length) {
					break;
				}

				string key = string.Format(LocalizerConfig.NamedPlaceholderFormat, _objects[i] as string);
				object value = _objects[i + 1];

				_translated = _translated.Replace(key, value.ToString());
			}
			return _translated;
		}

	}

}
