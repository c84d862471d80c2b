/*
 * A translation processor that returns each translation unchanged, whatever the language or word.
 */
namespace ValleRia.Localization {
	public class AsIsTranslationProcessor : ITranslationProcessor {

		public AsIsTranslationProcessor() {
		}

		public string ProcessTranslation(string _translation, string _lang, string _word) {
			return _translation;
		}

	}

}
