/*
 * Lemmas indexed by their Word, one per word. Adding a lemma whose word is already present
 * replaces the old one without an error, and lookups of an unknown word return null or false.
 */
using System.Collections.Generic;

namespace ValleRia.Localization {
	public sealed class LemmaCollection : ILemmaCollection {
		IDictionary<string, Lemma> m_lemmas;

		public LemmaCollection() {
			m_lemmas = new Dictionary<string, Lemma>();
		}

		public void AddLemma(Lemma _lemma) {
			m_lemmas[_lemma.Word] = _lemma;
		}

		public void AddLemma(string _word, ILocalizedString _lstr) {
			var lemma = new Lemma(_word);
			// The given translations object becomes the new lemma's store as it is.
			lemma.SetTranslations(_lstr);
			AddLemma(lemma);
		}

		public bool RemoveLemma(string _word) {
			return m_lemmas.Remove(_word);
		}

		public void RemoveAllLemmas() {
			m_lemmas.Clear();
		}

		public void RemoveLanguageFromAllLemmas(string _lang) {
			// Keys are gathered first and removed after the loop, because removing from the
			// dictionary while enumerating its Values throws. Example: a lemma with only an
			// English text loses it and is dropped, while one with English and French stays with
			// French.
			var rmKeys = new List<string>();
			foreach (var l in m_lemmas.Values) {
				l.RemoveTranslation(_lang);
				if (l.Languages.Count == 0) {
					rmKeys.Add(l.Word);
				}
			}

			foreach (var k in rmKeys) {
				m_lemmas.Remove(k);
			}
		}

		public bool WordExists(string _word) {
			return m_lemmas.ContainsKey(_word);
		}

		public bool WordExists(string _word, string _lang) {
			var existsInLang = false;
			var l = GetLemma (_word);
			if (l != null) {
				existsInLang = l.HasLanguage (_lang);
			}
			return existsInLang;
		}

		public Lemma GetLemma(string _word) {
			Lemma l;
			if (m_lemmas.TryGetValue(_word, out l)) {
				return l;
			}
			return null;
		}

		public IList<string> AllWords {
			get { 
				return new List<string>(m_lemmas.Keys);
			}
		}

		public int TotalWords {
			get {
				return m_lemmas.Keys.Count;
			} 
		}
	}
}
