/*
 * Builds a plural key by formatting the word into a format chosen by plural type.
 */
using System.Collections.Generic;

namespace ValleRia.Localization {
	public class FormatBasedPluralRule : IPluralRule {

		private IDictionary<string, string> m_formatsByPluralType;

		public FormatBasedPluralRule(IDictionary<string, string> _formatsByPluralType) {
			m_formatsByPluralType = _formatsByPluralType;
		}

		/// <summary>
		/// The single format is registered under the plural type "cardinal".
		/// </summary>
		public FormatBasedPluralRule(string _cardinalFormat) : this(new Dictionary<string, string>() { { "cardinal", _cardinalFormat } }) {
		}

		public FormatBasedPluralRule AddFormat(string _pluralType, string _format) {
			m_formatsByPluralType[_pluralType] = _format;
			return this;
		}

		public string GetWordKey(string _word, string _lang, float _quantity, string _pluralType) {
			// For example, format "{0}_plural" with word "apple" gives "apple_plural". An unmapped
			// plural type uses the word itself as the format.
			return string.Format(GetFormat(_pluralType, _word), _word);
		}

		private string GetFormat(string _pluralType, string _word) {
			string format;
			if (!m_formatsByPluralType.TryGetValue(_pluralType, out format)) {
				return _word;
			}
			return format;
		}

	}

}
