/*
 * Combines a global dictionary with named sub-dictionaries behind one ILangDictionary. Writes such
 * as lemmas, languages, plural rule, fallback, missing-entry handler and the current and default
 * language go to the global dictionary alone. Lookups walk AllDictionaries, global first and then
 * the added ones, and take the first hit. Language-change events from the global dictionary and
 * from each added one run through HandleOnLanguageChanged, which re-raises them to this object's
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Localization {
	public class CompositeDictionary : ILangDictionary {
		ILangDictionary m_globalDictionary;
		/// <summary>
		/// Sub-dictionaries keyed by the Name they had when they were added.
		/// </summary>
		IDictionary<string, ILangDictionary> m_dictionaries;
		
		public CompositeDictionary() {
			m_globalDictionary = new LangDictionary(null);
			m_globalDictionary.Name = "GlobalDict";
			m_dictionaries = new Dictionary<string, ILangDictionary>();
			// Subscribed here so that changes to the global language also raise
			// OnGlobalLanguageChanged.
			m_globalDictionary.OnLanguageChanged += HandleOnLanguageChanged;
		}

		public string Name { get; set; }

		public event Action<ILangDictionary, string, string> OnGlobalLanguageChanged;
		public event Action<ILangDictionary, string, string> OnLanguageChanged;

		public ILangDictionary GlobalDictionary {
			get {
				return m_globalDictionary;
			}
		}

		public void AddDictionary(ILangDictionary _dic) {
			// Dictionary.Add throws on a duplicate or null name, and the handler is attached only
			// after the add has succeeded.
			m_dictionaries.Add(_dic.Name, _dic);
			_dic.OnLanguageChanged += HandleOnLanguageChanged;
		}
		
		public void RemoveDictionary(string _id) {
			var d = GetDictionary(_id);
			// An unknown id is ignored: nothing is detached and Remove simply returns false.
			if (d != null) {
				d.OnLanguageChanged -= HandleOnLanguageChanged;
			}
			m_dictionaries.Remove(_id);
		}
		
		public ILangDictionary GetDictionary(string _id) {
			ILangDictionary d;
			if (!m_dictionaries.TryGetValue(_id, out d)) {
				return null;
			}
			return d;
		}
		
		public IList<ILangDictionary> AllDictionaries {
			get {
				// A fresh list is built on each call with the global dictionary first, which is
				// why global entries win over sub-dictionary entries in every first-hit lookup.
				var l = new List<ILangDictionary> { m_globalDictionary };
				l.AddRange(m_dictionaries.Values);
				return l;
			}
		}

		public void SetFallbackFunc(Func<string, string, string> _func) {
			m_globalDictionary.SetFallbackFunc(_func);
		}
		
		public Func<string, string, string> GetFallbackFunc() {
			return m_globalDictionary.GetFallbackFunc();
		}
		
		public void SetPluralRule(IPluralRule _rule) {
			m_globalDictionary.SetPluralRule(_rule);
		}
		
		public void SetMissingEntryHandler(IMissingEntryHandler _handler) {
			m_globalDictionary.SetMissingEntryHandler(_handler);
		}
		
		public IList<MissingEntry> GetMissingEntries() {
			return m_globalDictionary.GetMissingEntries();
		}
		
		public void AddLanguage(string _lang) {
			m_globalDictionary.AddLanguage(_lang);
		}
		
		public bool RemoveLanguage(string _lang) {
			return m_globalDictionary.RemoveLanguage (_lang);
		}

		public bool HasLanguage(string _lang) {
			return AllDictionaries.Any((arg) => {
				return arg.HasLanguage(_lang);
			});
		}
		
		public IList<string> Languages {
			get {
				// The HashSet drops languages that appear in more than one dictionary.
				return new HashSet<string>(AllDictionaries.ToList().ConvertAll((arg) => {
					return arg.Languages;
				}).SelectMany((x) => {
					return x;
				})).ToList();
			}
		}
		
		public void AddLemma(Lemma _lemma) {
			m_globalDictionary.AddLemma(_lemma);
		}
		
		public void AddLemma(string _word, ILocalizedString _lstr) { 
			m_globalDictionary.AddLemma(_word, _lstr);
		}
		
		public bool RemoveLemma(string _word) {
			return m_globalDictionary.RemoveLemma(_word);
		}
		
		public void RemoveAllLemmas() {
			m_globalDictionary.RemoveAllLemmas();
		}
		
		public void RemoveLanguageFromAllLemmas(string _lang) {
			m_globalDictionary.RemoveLanguageFromAllLemmas(_lang);
		}
		
		public bool WordExists(string _word) {
			return AllDictionaries.Any((arg) => {
				return arg.WordExists(_word);
			});
		}
		
		public bool WordExists(string _word, string _lang) {
			return AllDictionaries.Any((arg) => {
				return arg.WordExists(_word, _lang);
			});
		}

		public bool WordExistsInCurrentLang(string _word) {
			return WordExists(_word, CurrentLang);
		}

		public Lemma GetLemma(string _word) {
			foreach (var l in AllDictionaries) {
				var result = l.GetLemma(_word);
				if (result != null) {
					return result;
				}
			}
			return null;
		}
		
		public IList<string> AllWords {
			get {
				return new HashSet<string>(AllDictionaries.ToList().ConvertAll((dic) => {
					return dic.AllWords;
				}).SelectMany((x) => {
					return x;
				})).ToList();
			}
		}
		
		public int TotalWords {
			get {
				// Sums each dictionary's own count, so a word held by two dictionaries is counted
				// twice while AllWords lists it once; TotalWords can therefore exceed
				// AllWords.Count.
				return AllDictionaries.ToList().ConvertAll((dic) => {
					return dic.TotalWords;
				}).Sum();
			}
		}
		
		public string CurrentLang {
			get {
				return m_globalDictionary.CurrentLang;
			}
			set {
				// Only the global dictionary's language changes; the sub-dictionaries keep their
				// own current language.
				m_globalDictionary.CurrentLang = value;
			}
		}
		
		public string DefaultLang {
			get {
				return m_globalDictionary.DefaultLang;
			}
			set {
				m_globalDictionary.DefaultLang = value;
			}
		}

		public string GetText(string _word, string _fallback = null) {
			return GetTextInLang(_word, CurrentLang, _fallback);
		}
		
		public string GetTextInDefaultLang(string _word, string _fallback = null) {
			return GetTextInLang(_word, DefaultLang, _fallback);
		}

		public string GetTextInLang(string _word, string _lang, string _fallback = null) {
			// A dictionary is used only when its WordExists reports the word for the requested
			// language, so a dictionary that holds the word without that language is skipped.
			foreach (var dic in AllDictionaries) {
				if (dic.WordExists(_word, _lang)) {
					return dic.GetTextInLang(_word, _lang, _fallback);
				}
			}
			// When no dictionary has the word, the global dictionary handles the miss with the
			// caller's fallback.
			return GlobalDictionary.GetTextInLang(_word, _lang, _fallback);
		}

		public string GetText(Lemma _lemma, string _fallback = null) {
			return m_globalDictionary.GetText(_lemma, _fallback);
		}

		public string GetTextForDomain(string _word, string _domain, string _fallback = null) {
			return GetTextForDomainInLang(_word, CurrentLang, _domain, _fallback);
		}

		public string GetTextForDomainInLang(string _word, string _lang, string _domain, string _fallback = null) {
			// The domain is folded into the lookup key before the normal layered lookup runs.
			_word = LocalizerUtils.GetEntryKeyForDomain(_word, _domain);
			return GetTextInLang(_word, _lang, _fallback);
		}

		public string GetTextWithQuantity(string _word, float _quantity, string _pluralRule = "cardinal", string _fallback = null) {
			return GetTextWithQuantityInLang(_word, _quantity, CurrentLang, _pluralRule, _fallback);
		}

		public string GetTextWithQuantityInLang(string _word, float _quantity, string _lang, string _pluralRule = "cardinal", string _fallback = null) {
			foreach (var dic in AllDictionaries) {
				// The sentinel fallback tells a miss apart from a real text. The first dictionary
				// that returns anything else wins, and if none does, the caller's fallback is
				// returned without asking the global dictionary again.
				var txt = dic.GetTextWithQuantityInLang(_word, _quantity, _lang, _pluralRule, "__not_found__");
				if (txt != "__not_found__") {
					return txt;
				}
			}
			return _fallback;
		}

		public string GetFormattedText(string _word, string _lang, params object[] _objects) {
			var rez = GetTextInLang(_word, _lang);

			// Any failure in string.Format returns the unformatted text. For example, "{1} coins"
			// with one argument comes back as "{1} coins".
			try {
				return string.Format(rez, _objects);
			} catch (Exception) {
				return rez;
			}
		}

		public string GetFormattedTextNamed(string _word, string _lang, params object[] _objects) {
			return LocalizerUtils.GetFormattedTextNamed(GetTextInLang(_word, _lang), _objects);
		}

		public string GetLemmaIDWithQuantity(string _word, string _lang, float _quantity, string _pluralType = "cardinal") {
			// Picks the first dictionary that holds the word in any language, falling back to the
			// global one when none does.
			var dic = GetFirstDictionaryWithLemma(_word);
			if (dic == null) {
				dic = m_globalDictionary;
			}
			return dic.GetLemmaIDWithQuantity(_word, _lang, _quantity, _pluralType);
		}

		ILangDictionary GetFirstDictionaryWithLemma(string _word) {
			// Unlike GetTextInLang, this ignores language, so holding the word in any language is
			// enough.
			if (m_globalDictionary.WordExists(_word)) {
				return m_globalDictionary;
			}

			foreach (var d in m_dictionaries.Values) {
				if (d.WordExists(_word)) {
					return d;
				}
			}
			return null;
		}

		void HandleOnLanguageChanged (ILangDictionary _dic, string _newLang, string _prevLang) {
			// Global changes raise OnGlobalLanguageChanged before OnLanguageChanged; changes in
			// sub-dictionaries raise only OnLanguageChanged.
			if (_dic == m_globalDictionary) {
				// Copying the delegate to a local first means a handler removed between the null
				// check and the call cannot lead to a null invocation.
				var del = OnGlobalLanguageChanged;
				if (del != null) {
					del(_dic, _newLang, _prevLang);
				}
			}
			var del2 = OnLanguageChanged;
			if (del2 != null) {
				del2(_dic, _newLang, _prevLang);
			}
		}

		#region overrides
		public override string ToString() {
			return string.Format("[CompositeDictionary: Name={0}, Languages={1}, TotalWords={2}, CurrentLang={3}, DefaultLang={4}]",
					Name, string.Join(",", Languages.ToArray()), TotalWords, CurrentLang, DefaultLang);
		}
		#endregion
	}
}
