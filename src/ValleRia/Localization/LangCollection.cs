/*
 * Ordered list of language codes without duplicates: AddLanguage ignores a language already
 * present, RemoveLanguage returns false for an absent one, and Languages hands out a copy so
 * callers cannot change the stored list.
 */
using System.Collections.Generic;

namespace ValleRia.Localization {
	public class LangCollection : ILangCollection {
		IList<string> m_languages;

		public LangCollection() {
			m_languages = new List<string>();
		}
		
		public void AddLanguage(string _lang) {
			if (!m_languages.Contains(_lang)) {
				m_languages.Add(_lang);
			}
		}
		
		public bool RemoveLanguage(string _lang) {
			return m_languages.Remove(_lang);
		}

		public bool HasLanguage(string _lang) {
			return m_languages.Contains(_lang);
		}
		
		public IList<string> Languages {
			get {
				return new List<string>(m_languages);
			}
		}
	}
}
