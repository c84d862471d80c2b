/*
 * Adapts a TextTransformFunc delegate to ICustomTextTransformer, so a lambda can be registered as
 * a custom transformer.
 */
namespace ValleRia.Localization {
	public class AnonymousTextTransformer : ICustomTextTransformer {

		private TextTransformFunc m_func;

		public AnonymousTextTransformer(TextTransformFunc _func) {
			m_func = _func;
		}

		public string TransformCustom(string _translation, string _wordID, string _language) {
			return m_func(_translation, _wordID, _language);
		}

	}

}
