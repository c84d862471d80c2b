/*
 * Parses a lemma-based XML string. An optional comma-separated "languages" attribute on the root
 * registers languages. Each lemma element, with an id and an optional domain, becomes a lemma
 * whose child element names are language codes and whose inner texts are the translations, limited
 * by the optional language filter. Finally, an optional "default_language" root attribute sets the
 * dictionary default.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ValleRia.Localization {

	public class XMLParser : AbstractParser, IStringParser {

		private string m_lemmaNodeName = "lemma";
		private string m_idAttrName = "id";
		private string m_domainAttrName = "domain";

		private string m_globalLanguagesAttrName = "languages";
		private string m_globalDefaultLangAttrName = "default_language";

		public XMLParser() {
		}

		public override ParsingSourceType SourceType {
			get {
				return ParsingSourceType.ContentString;
			}
		}

		public void ParseIntoDictionary(string _xmlString, ILangDictionary _dic) {
			ParseIntoDictionary(_xmlString, _dic, new List<string>());
		}

		public void ParseIntoDictionary(string _xmlString, ILangDictionary _dic, IList<string> _languages) {
			var xml = new XmlDocument();
			xml.XmlResolver = null;
			xml.LoadXml(_xmlString);

			string word = null;
			string domain = string.Empty;

			// The root is taken as the document element, whether or not an XML declaration
			// comes first.
			XmlNode root = xml.DocumentElement;

			try {
				// A missing attribute throws here and is ignored. Languages listed here are added
				// regardless of the filter.
				string languages = root.Attributes[m_globalLanguagesAttrName].Value;
				string[] parts = languages.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string lang in parts) {
					_dic.AddLanguage(lang);
				}
			} catch (Exception) {
				// Ignore errors to preserve backwards compatibility
			}

			foreach (XmlElement element in xml.GetElementsByTagName(m_lemmaNodeName)) {
				// The domain is reset for each lemma so the previous lemma's domain cannot carry
				// over and trip the mismatch check in UpdateDomainInfo.
				domain = string.Empty;
				try {
					word = element.Attributes[m_idAttrName].Value;
				} catch (Exception e) {
					throw new FormatException("Error while parsing dictionary lemma: " + word + ". Attribute '" + m_idAttrName + "' missing. " + e);
				}

				if (element.HasAttribute(m_domainAttrName)) {
					domain = element.Attributes[m_domainAttrName].Value;
				}
				UpdateDomainInfo(ref word, ref domain);

				try {
					Lemma lemma = CreateLemma(word, _dic, domain);					
					foreach (XmlNode lang in element.ChildNodes) {
						// Each child's node name is taken as the language code.
						string langName = lang.Name;
						if (ShouldAddLang(langName, _languages)) {
							AddTranslation(lemma, langName, lang.InnerText);
							// A language is registered only when a translation for it is stored.
							AddLang(langName, _dic);
						}
					}
					AddLemma(lemma, _dic);
				} catch (Exception e) {
					throw new FormatException("Error while parsing dictionary lemma: " + word + ". " + e);
				}
			}

			try {
				// This is read after all lemmas; a missing or blank value leaves the default
				// unchanged.
				string defaultLang = root.Attributes[m_globalDefaultLangAttrName].Value;
				if (defaultLang.Trim() != string.Empty) {
					_dic.DefaultLang = defaultLang;
				}
			} catch (Exception) {
				// Ignore errors to preserve backwards compatibility
			}
		}

	}

}
