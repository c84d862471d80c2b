/*
 * Applies letter-case changes to translated text, or hands the text to a custom transformer looked
 * up by id. The registry is static, so registrations are shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ValleRia.Localization {

	public static class TextTransformer {

		public enum LetterTransformation {
			Normal,
			Uppercase,
			Lowercase,
			TitleCase,
			Custom
		}

		private static Dictionary<string, ICustomTextTransformer> m_customTranformers;

		static TextTransformer() {
			m_customTranformers = new Dictionary<string, ICustomTextTransformer>();
		}

		public static void AddCustomTransformer(string _id, ICustomTextTransformer _transformer) {
			// Registering an existing id replaces its transformer.
			m_customTranformers[_id] = _transformer;
		}

		public static bool RemoveCustomTransformer(string _id) {
			return m_customTranformers.Remove(_id);
		}

		public static string Transform(string _wordID, string _language, string _translation, LetterTransformation _case, string _customTransformerID = null) {
			// A null translation returns null before any case handling.
			if (_translation == null) {
				return null;
			}

			switch (_case) {
				case LetterTransformation.Normal:
					return _translation;
				case LetterTransformation.Uppercase:
					return _translation.ToUpper();
				case LetterTransformation.Lowercase:
					return _translation.ToLower();
				case LetterTransformation.TitleCase:
					// The text is lowercased first because ToTitleCase leaves all-uppercase words
					// alone, so "HELLO WORLD" becomes "Hello World".
					return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(_translation.ToLower());
				case LetterTransformation.Custom:
					return TransformCustom(_customTransformerID, _wordID, _language, _translation);
				default:
					return _translation;
			}
		}

		private static string TransformCustom(string _customTransformerID, string _wordID, string _language, string _translation) {
			ICustomTextTransformer transformer;
			// An unknown id returns the translation unchanged.
			if (!m_customTranformers.TryGetValue(_customTransformerID, out transformer)) {
				return _translation;
			}

			return transformer.TransformCustom(_translation, _wordID, _language);
		}
			
	}

}
