/*
 * Chooses a nested plural rule by language code and delegates to it. Languages without their own
 * rule use a default rule kept in the same map under a reserved key.
 */
using System.Collections.Generic;

namespace ValleRia.Localization {
	public class LanguageBasedPluralRule : IPluralRule {

		public const string DEFAULT_RULE_ID = "__default_rule__";

		private IDictionary<string, IPluralRule> m_rulesByLang;

		public LanguageBasedPluralRule(IPluralRule _defaultRule = null) : this(new Dictionary<string, IPluralRule>(), _defaultRule) {
		}

		public LanguageBasedPluralRule(IDictionary<string, IPluralRule> _rulesByLang, IPluralRule _defaultRule = null) {
			m_rulesByLang = _rulesByLang;
			if (_defaultRule != null) {
				AddRule(_defaultRule, DEFAULT_RULE_ID);
			}
		}

		/// <summary>
		/// Assigns the same rule to each listed language, and later calls overwrite earlier ones. A
		/// call with a single string binds to the non-params overload below.
		/// </summary>
		public LanguageBasedPluralRule AddRule(IPluralRule _rule, params string[] _langs) {
			foreach (string lang in _langs) {
				m_rulesByLang[lang] = _rule;
			}
			return this;
		}

		public LanguageBasedPluralRule AddRule(IPluralRule _rule, string _lang) {
			m_rulesByLang[_lang] = _rule;
			return this;
		}

		public string GetWordKey(string _word, string _lang, float _quantity, string _pluralType) {
			IPluralRule rule;
			if (!m_rulesByLang.TryGetValue(_lang, out rule)) {
				rule = GetDefaultRule();
			}
			if (rule != null) {
				return rule.GetWordKey(_word, _lang, _quantity, _pluralType);
			}
			// Returns null when neither the language nor the default has a rule.
			return null;
		}

		private IPluralRule GetDefaultRule() {
			IPluralRule rule;
			if (!m_rulesByLang.TryGetValue(DEFAULT_RULE_ID, out rule)) {
				return null;
			}
			return rule;
		}

	}

}
