/*
 * A two-form plural rule: a quantity of exactly 1 uses the singular rule, and every other quantity
 * falls back to the plural rule.
 */
namespace ValleRia.Localization {
	public class DualPluralRule : FixedQuantityBasedPluralRule {

		public DualPluralRule(IPluralRule _singular, IPluralRule _plural) : base(1f, _singular, _plural) {
		}

		public DualPluralRule(string _singularFormat, string _pluralFormat) : this(new FormatBasedPluralRule(_singularFormat), new FormatBasedPluralRule(_pluralFormat)) {
		}

	}

}
