/*
 * Chooses a nested rule by plural type string and delegates key building to it.
 */
using System.Collections.Generic;

namespace ValleRia.Localization {
	public class PluralTypeBasedPluralRule : IPluralRule {

		private IDictionary<string, IPluralRule> m_rulesByPluralType;

		public PluralTypeBasedPluralRule() : this(new Dictionary<string, IPluralRule>()) {
		}

		public PluralTypeBasedPluralRule(IDictionary<string, IPluralRule> _rules) {
			m_rulesByPluralType = _rules;
		}

		public PluralTypeBasedPluralRule AddRule(string _pluralType, IPluralRule _rule) {
			m_rulesByPluralType[_pluralType] = _rule;
			return this;
		}

		public PluralTypeBasedPluralRule AddRule(string _pluralType, string _format) {
			return AddRule(_pluralType, new FormatBasedPluralRule(_format));
		}

		public string GetWordKey(string _word, string _lang, float _quantity, string _pluralType) {
			IPluralRule rule = GetRule(_pluralType);
			// Returns null only if a null rule was registered for this type.
			if (rule == null) {
				return null;
			}
			return rule.GetWordKey(_word, _lang, _quantity, _pluralType);
		}

		private IPluralRule GetRule(string _pluralType) {
			IPluralRule rule;
			if (!m_rulesByPluralType.TryGetValue(_pluralType, out rule)) {
				// An unknown type gets a new NoPluralRule, so the key falls back to the word
				// itself rather than null.
				return new NoPluralRule();
			}
			return rule;

		}

	}

}
