/*
 * Tries each function in insertion order with the quantity and word, and uses the first non-null
 * result as the key; it returns null if every function declines. Language and plural type are not
 * passed to the functions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Localization {

	public class PredicateBasedPluralRule : IPluralRule {

		private IList<Func<float, string, string>> m_rules;

		public PredicateBasedPluralRule(IEnumerable<Func<float, string, string>> _rules) {
			// The sequence is copied into a list so AddRule can append to it.
			m_rules = _rules.ToList();
		}

		public PredicateBasedPluralRule(Func<float, string, string> _rule) {
			m_rules = new List<Func<float, string, string>>() { _rule };
		}

		public void AddRule(Func<float, string, string> _rule) {
			m_rules.Add(_rule);
		}

		public string GetWordKey(string _word, string _lang, float _quantity, string _pluralType) {
			foreach (var rule in m_rules) {
				string result = rule(_quantity, _word);
				if (result != null) {
					return result;
				}
			}
			return null;
		}

	}

}
