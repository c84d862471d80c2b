/*
 * Maps language codes to translated text, one text per language. Adding a language that is already
 * present overwrites its text, and Languages returns a new list of the codes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValleRia.Localization {
	public class LocalizedString : ILocalizedString {
		IDictionary<string, string> m_data;

		public LocalizedString() {
			m_data = new Dictionary<string, string>();
		}

		public LocalizedString(IList<string> _languages, IList<string> _translations) : this() {
			// Pairs the lists by index up to the shorter length. Languages en, fr, de with texts
			// Hi, Salut store only en and fr, and a repeated language keeps its later text.
			var count = (_languages.Count < _translations.Count) ? _languages.Count : _translations.Count;

			for (var i = 0; i < count; ++i) {
				var k = _languages[i];
				var v = _translations[i];
				AddTranslation(k, v);
			}
		}

		public string GetTranslation(string _lang) {
			string s;
			// An unknown language gives null, while a null language throws in TryGetValue, unlike
			// HasLanguage, which returns false for it.
			if (!m_data.TryGetValue(_lang, out s)) {
				s = null;
			}
			return s;
		}

		public void AddTranslation(string _lang, string _text) {
			m_data[_lang] = _text;
		}

		public bool RemoveTranslation(string _lang) {
			return m_data.Remove(_lang);
		}

		public bool HasLanguage(string _lang) {
			return (_lang != null) ? m_data.ContainsKey(_lang) : false;
		}

		public IList<string> Languages {
			get {
				return m_data.Keys.ToList<string>();
			}
		}
		#region overrides
		public override string ToString() {
			return "{LocalizedString langs=" + string.Join(",", Languages.ToArray()) +
				"}";
		}

		/// <summary>
		/// Writes one line per language with its text, indented by three spaces.
		/// </summary>
		public string ToStringFull() {
			StringBuilder sb = new StringBuilder();
			sb.Append("{LocalizedString\n");
			foreach (var kv in m_data) {
				sb.Append("   " + kv.Key + ": " + kv.Value + "\n");
			}
			sb.Append("}");
			return sb.ToString();
		}
		#endregion
	}
}
