/*
 * Parses an Android-style resource XML string into a dictionary for the single language given to
 * the constructor. It reads string, string-array and plurals elements in three passes. Each pass
 * takes the name and optional domain attribute and hands the text to AddLemma, which merges it
 * into any existing lemma. An array is stored as one translation joined with the static delimiter,
 * and each plural item becomes its own lemma keyed by name and quantity through the static plural
 * format. The static setters change this behaviour for every instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ValleRia.Localization {

	public class AndroidXMLParser : AbstractParser, IStringParser {

		private const string ATTR_NAME = "name";
		/// <summary>
		/// Used as a child element tag name, not as an attribute.
		/// </summary>
		private const string ATTR_ITEM = "item";
		private const string ATTR_QUANTITY = "quantity";
		private const string ATTR_DOMAIN = "domain";

		private const string PLURAL_VALUE_ZERO = "zero";
		private const string PLURAL_VALUE_ONE = "one";
		private const string PLURAL_VALUE_TWO = "two";
		private const string PLURAL_VALUE_FEW = "few";
		private const string PLURAL_VALUE_MANY = "many";
		private const string PLURAL_VALUE_OTHER = "other";
		private static string s_arrayDelimiter = ",";
		/// <summary>
		/// Here {0} is the word and {1} is the quantity, so "apple" with "one" gives "apple_one".
		/// </summary>
		private static string s_pluralFormat = "{0}_{1}";

		public static void SetArrayDelimiter(string _str)
		{
			s_arrayDelimiter = _str;
		}

		public static void SetPluralFormat(string _str)
		{
			s_pluralFormat = _str;
		}

		private string m_lang;

		public AndroidXMLParser(string _lang) {
			m_lang = _lang;
		}

		public override ParsingSourceType SourceType {
			get {
				return ParsingSourceType.ContentString;
			}
		}

		public void ParseIntoDictionary(string _xmlString, ILangDictionary _dic) {
			ParseIntoDictionary(_xmlString, _dic, new List<string>());
		}

		/// <summary>
		/// The language filter is not consulted here, and every entry is stored under m_lang.
		/// </summary>
		public void ParseIntoDictionary(string _xmlString, ILangDictionary _dic, IList<string> _languages) {
			var xml = new XmlDocument();
			// Clearing the resolver stops LoadXml from fetching external DTDs or entities.
			xml.XmlResolver = null;
			xml.LoadXml(_xmlString);

			// GetElementsByTagName matches at any depth in the document, not only under the root.
			foreach (XmlElement element in xml.GetElementsByTagName("string")) {
				ParseStringElement(element, _dic);
			}

			foreach (XmlElement element in xml.GetElementsByTagName("string-array")) {
				ParseStringArrayElement(element, _dic);
			}

			foreach (XmlElement element in xml.GetElementsByTagName("plurals")) {
				ParsePluralsElement(element, _dic);
			}
		}

		private void ParseStringElement(XmlElement _element, ILangDictionary _dic) {
			string word = null;
			string domain = string.Empty;

			word = FindElementName(_element);
			UpdateDomainInfo(_element, ref word, ref domain);

			string text = _element.InnerText;
			AddLemma(word, text, domain, _dic);
		}

		private void ParseStringArrayElement(XmlElement _element, ILangDictionary _dic) {
			string word = null;
			string domain = string.Empty;

			word = FindElementName(_element);
			UpdateDomainInfo(_element, ref word, ref domain);
			List<string> items = new List<string>();
			foreach (XmlElement item in _element.GetElementsByTagName(ATTR_ITEM)) {
				items.Add(item.InnerText);
			}
			// For example, items "a" and "b" with delimiter "," give "a,b". An array with no items
			// stores an empty string.
			string text = string.Join(s_arrayDelimiter, items.ToArray());
			AddLemma(word, text, domain, _dic);
		}

		private void ParsePluralsElement(XmlElement _element, ILangDictionary _dic) {
			string word = null;
			string domain = string.Empty;

			word = FindElementName(_element);
			UpdateDomainInfo(_element, ref word, ref domain);

			foreach (XmlElement item in _element.GetElementsByTagName(ATTR_ITEM)) {
				string tmpQuantity = FindQuantity(item);
				// A plural item without a quantity attribute throws FormatException through
				// FindQuantity.
				AddLemma(GetPluralID(word, tmpQuantity), item.InnerText, domain, _dic);
			}
		}

		private string FindElementName(XmlElement _element) {
			try {
				// A missing attribute makes the indexer return null, so .Value throws; that
				// exception is caught and rethrown as FormatException.
				return _element.Attributes[ATTR_NAME].Value;
			} catch (Exception e) {
				throw new FormatException("Error while parsing localized entry: " + _element.InnerXml + ". Attribute 'name' missing. " + e);
			}
		}

		private string FindQuantity(XmlElement _element) {
			try {
				return _element.Attributes[ATTR_QUANTITY].Value;
			} catch (Exception e) {
				throw new FormatException("Error while parsing localized entry: " + _element.InnerXml + ". Attribute 'quantity' missing. " + e);
			}
		}

		private void UpdateDomainInfo(XmlElement _element, ref string _word, ref string _domain) {
			// The element's domain attribute is applied first, so a domain also embedded in the
			// name must equal it, or the base method throws.
			if (_element.HasAttribute(ATTR_DOMAIN)) {
				_domain = _element.Attributes[ATTR_DOMAIN].Value;
			}
			UpdateDomainInfo(ref _word, ref _domain);
		}

		private string GetPluralID(string _word, string _quantity)
		{
			return string.Format(s_pluralFormat, _word, _quantity);
		}

		private void AddLemma(string _word, string _text, string _domain, ILangDictionary _dic) {
			// Any failure while building or storing the lemma is rethrown as FormatException
			// naming the word.
			try {
				Lemma lemma = CreateLemma(_word, _dic, _domain);				
				AddTranslation(lemma, m_lang, _text);
				AddLemma(lemma, _dic);
			} catch (Exception e) {
				throw new FormatException("Error while parsing dictionary lemma: " + _word + ". " + e);
			}
		}

	}

}
