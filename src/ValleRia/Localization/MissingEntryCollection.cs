/*
 * Collects missing entries keyed by word alone. Repeated reports for the same word add the
 * language to the existing entry instead of creating another.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Localization {
	public class MissingEntryCollection {

		private IDictionary<string, MissingEntry> m_missingWords;

		public MissingEntryCollection(IDictionary<string, MissingEntry> _entries) {
			m_missingWords = _entries;
		}

		public MissingEntryCollection() : this(new Dictionary<string, MissingEntry>()) {
		}

		/// <summary>
		/// Because the key is the word only, a report from a different dictionary name joins the
		/// first entry and keeps that entry's dictionary name.
		/// </summary>
		public void AddEntry(string _dicName, string _word, string _lang) {
			MissingEntry e = GetEntry(_word);
			if (e == null) {
				e = new MissingEntry(_dicName, _word, _lang);
				m_missingWords[_word] = e;
			} else {
				e.AddMissingLanguage(_lang);
			}
		}

		public MissingEntry GetEntry(string _word) {
			MissingEntry e;
			if (!m_missingWords.TryGetValue(_word, out e)) {
				return null;
			}
			return e;
		}

		public IList<MissingEntry> AllEntries {
			get {
				// Builds a new list of the entries on each call.
				return m_missingWords.ToList().ConvertAll<MissingEntry>((item) => { return item.Value; });
			}
		}

	}

}
