/*
 * A plural rule that returns the word unchanged, whatever the quantity, language or type.
 */
namespace ValleRia.Localization {
	public class NoPluralRule : IPluralRule {

		public NoPluralRule() {
		}

		public string GetWordKey(string _word, string _lang, float _quantity, string _pluralType) {
			return _word;
		}

	}

}
