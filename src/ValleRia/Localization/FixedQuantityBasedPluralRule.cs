/*
 * Chooses a nested plural rule by exact match on the float quantity and delegates key building to
 * it. Unmatched quantities use the fallback rule. AddRule and SetDefaultRule return this, so they
 * can be chained.
 */
using System.Collections.Generic;

namespace ValleRia.Localization {
	public class FixedQuantityBasedPluralRule : IPluralRule {

		private IDictionary<float, IPluralRule> m_rules;
		private IPluralRule m_fallbackRule;

		public FixedQuantityBasedPluralRule(IPluralRule _fallbackRule = null) : this(new Dictionary<float, IPluralRule>(), _fallbackRule) {
		}

		public FixedQuantityBasedPluralRule(IDictionary<float, IPluralRule> _rules, IPluralRule _fallbackRule = null) {
			// The given map is stored by reference, so later changes the caller makes to it take
			// effect here.
			m_rules = _rules;
			m_fallbackRule = _fallbackRule;
		}

		public FixedQuantityBasedPluralRule(float _quantity, IPluralRule _rule, IPluralRule _fallbackRule = null) : this(new Dictionary<float, IPluralRule>() { { _quantity, _rule } }, _fallbackRule) {
		}

		public FixedQuantityBasedPluralRule AddRule(float _quantity, IPluralRule _rule) {
			// Assigning through the indexer replaces any rule already set for this quantity.
			m_rules[_quantity] = _rule;
			return this;
		}

		public FixedQuantityBasedPluralRule AddRule(float _quantity, string _format) {
			return AddRule(_quantity, new FormatBasedPluralRule(_format));
		}

		public FixedQuantityBasedPluralRule SetDefaultRule(IPluralRule _rule) {
			m_fallbackRule = _rule;
			return this;
		}

		public FixedQuantityBasedPluralRule SetDefaultRule(string _format) {
			return SetDefaultRule(new FormatBasedPluralRule(_format));
		}

		public string GetWordKey(string _word, string _lang, float _quantity, string _pluralType) {
			IPluralRule rule = GetRule(_quantity);
			// Returns null when no rule matches and no fallback is set.
			if (rule == null) {
				return null;
			}
			return rule.GetWordKey(_word, _lang, _quantity, _pluralType);
		}

		private IPluralRule GetRule(float _quantity) {
			IPluralRule rule;
			// Matching uses exact float equality, so 1f matches a quantity of 1.0 but 0.9999 falls
			// back.
			if (!m_rules.TryGetValue(_quantity, out rule)) {
				return m_fallbackRule;
			}
			return rule;
		}

	}

}
