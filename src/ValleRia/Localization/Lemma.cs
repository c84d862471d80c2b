/*
 * A word paired with a store of its translations. Every translation call forwards to that
 * ILocalizedString, which is an empty LocalizedString when the constructor is given none.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Localization {
	public sealed class Lemma : ILocalizedString {
		string m_word;
		ILocalizedString m_localizedStr;

		public Lemma(string _word) : this(_word, null) {
		}

		public Lemma(string _word, ILocalizedString _lstr) {
			m_word = _word;

			if (_lstr != null) {
				m_localizedStr = _lstr;
			} else {
				m_localizedStr = new LocalizedString();
			}
		}

		public void AddTranslation(string _lang, string _text) {
			m_localizedStr.AddTranslation(_lang, _text);
		}

		public void SetTranslations(ILocalizedString _lstr) {
			// Replaces the whole store with the caller's object itself, not a copy, so later
			// changes through either reference are shared.
			m_localizedStr = _lstr;
		}

		public bool RemoveTranslation(string _lang) {
			return m_localizedStr.RemoveTranslation(_lang);
		}

		public bool HasLanguage(string _lang) {
			return m_localizedStr.HasLanguage(_lang);
		}

		public string Word { get { return m_word; } }
		public IList<string> Languages { get { return m_localizedStr.Languages; } }

		public string GetTranslation(string _lang) {
			return GetTranslation(_lang, null);
		}

		public string GetTranslation(string _lang, string _fallback) {
			var s = m_localizedStr.GetTranslation(_lang);
			// Any null from the store is replaced by the fallback, which itself defaults to null.
			if (s == null) {
				s = _fallback;
			}
			return s;
		}

		/// <summary>
		/// Lists the word with its language codes only, not the texts.
		/// </summary>
		public override string ToString() {
		  return "[Lemma word=" + Word + " langs=" + string.Join(",", Languages.ToArray()) + "]";
		}
	}
}
