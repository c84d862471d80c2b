/*
 * Shared helpers for parsers that fill a language dictionary. They build or reuse a lemma under a
 * domain-qualified key, add translations after running them through the configured processor, and
 * split a domain off a word. A subclass typically calls UpdateDomainInfo, then CreateLemma, then
 * AddTranslation once per language, and finally AddLemma.
 */
using System;
using System.Collections.Generic;

namespace ValleRia.Localization {

	public abstract class AbstractParser : IParser {

		public virtual string CustomSourceTypeID {
			get {
				return null;
			}
		}

		public abstract ParsingSourceType SourceType { get; }

		protected AbstractParser() {
		}

		protected string GetEntryKeyForDomain(string _word, string _domain = "") {
			return LocalizerUtils.GetEntryKeyForDomain(_word, _domain);
		}

		/// <summary>
		/// Reuses the lemma already stored under the domain key, so translations from a second
		/// source merge into it instead of replacing it. A new lemma is created only when none
		/// exists.
		/// </summary>
		protected Lemma CreateLemma(string _word, ILangDictionary _dic, string _domain = "") {
			Lemma lemma = _dic.GetLemma(GetEntryKeyForDomain(_word, _domain));
			if (lemma == null) {
				lemma = new Lemma(GetEntryKeyForDomain(_word, _domain));
			}
			return lemma;
		}

		protected bool ShouldAddLang(string _lang, IList<string> _languages) {
			// An empty filter list means no filtering, so every language is accepted.
			return _languages.Count == 0 || _languages.Contains(_lang);
		}

		protected void AddLemma(Lemma _lemma, ILangDictionary _dic) {
			if (_lemma != null) {
				_dic.AddLemma(_lemma);
			}
		}

		protected void AddTranslation(Lemma _lemma, string _lang, string _translation) {
			_lemma.AddTranslation(_lang, GetProcessedTranslation(_translation, _lang, _lemma.Word));
		}

		protected void AddLang(string _lang, ILangDictionary _dic) {
			_dic.AddLanguage(_lang);
		}

		/// <summary>
		/// For example, with separator "::", the word "title::menu" and an empty domain become word
		/// "title" and domain "menu". A word with no separator, or with more than one, is left as
		/// it is. If a domain was passed in, a different domain deduced from the word throws, while
		/// the same domain passes.
		/// </summary>
		protected void UpdateDomainInfo(ref string _word, ref string _domain) {
			string separator = LocalizerConfig.DomainConfig.Separator;
			string[] parts = _word.Split(new string[] { separator }, StringSplitOptions.None);
			string previousDomain = _domain;
			if (parts.Length == 2) {
				_word = parts[0];
				_domain = parts[1];
			}
			if (previousDomain != string.Empty && _domain != previousDomain) {
				throw new ArgumentException("Error while updating domain information for word: '" + _word + "'. A domain was already set ('" + previousDomain + "') but another domain was deducted from the word ('" + _domain + "').");
			}
		}

		private string GetProcessedTranslation(string _translation, string _lang, string _word) {
			ITranslationProcessor processor = LocalizerConfig.ContentPreprocessor;
			if (processor != null) {
				return processor.ProcessTranslation(_translation, _lang, _word);
			}
			// With no processor configured, the raw text is stored.
			return _translation;
		}

	}

}
