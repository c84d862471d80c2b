/*
 * Parses one two-language XML dictionary through XMLParser into a new LangDictionary in each test,
 * then checks lookups by id, language and domain, and checks that a language filter keeps out the
 * languages it does not list; the last test parses an XML vars string through XMLVarsParser into
 * StandardVars and reads each typed value back.
 */
using System.Collections.Generic;
using NUnit.Framework;
using ValleRia.Localization;
using ValleRia.Vars;

namespace ZENLALIA.Tests.Framework
{
	/// <summary>
	/// Parsing a dictionary file into the framework's language dictionary, and a vars file into its vars.
	/// </summary>
	[TestFixture]
	public class LocalizationTests
	{
		/// <summary>
		/// Two lemmas in en and es; only "title" has a domain, so the domain lookup is checked on
		/// that lemma.
		/// </summary>
		private const string kDictionary =
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
			"<dictionary languages=\"en,es\" default_language=\"en\">\n" +
			"  <lemma id=\"btnOK\"><en>OK</en><es>Vale</es></lemma>\n" +
			"  <lemma id=\"title\" domain=\"menu\"><en>Main menu</en><es>Menu principal</es></lemma>\n" +
			"</dictionary>";

		[Test]
		public void ParsedLemmas_AreTranslatedPerLanguageAndDomain()
		{
			LangDictionary dictionary = new LangDictionary();
			new XMLParser().ParseIntoDictionary(kDictionary, dictionary);

			Assert.AreEqual("Vale", dictionary.GetTextInLang("btnOK", "es"));
			Assert.AreEqual("OK", dictionary.GetTextInLang("btnOK", "en"));
			Assert.AreEqual("Menu principal", dictionary.GetTextForDomainInLang("title", "es", "menu"));
		}

		[Test]
		public void LanguageFilter_LeavesOtherLanguagesOut()
		{
			LangDictionary dictionary = new LangDictionary();
			// The filter lists only "es", so the "en" texts are never stored and WordExists for en
			// comes back false.
			new XMLParser().ParseIntoDictionary(kDictionary, dictionary, new List<string> { "es" });

			Assert.IsTrue(dictionary.WordExists("btnOK", "es"));
			Assert.IsFalse(dictionary.WordExists("btnOK", "en"));
		}

		[Test]
		public void AVarsFile_TakesEveryPrimitiveTypeItNames()
		{
			StandardVars vars = new StandardVars(new BaseVars());
			new XMLVarsParser(new StandardFactory()).ParseIntoVars(
				"<vars><int id=\"lives\">3</int><bool id=\"sound\">true</bool><decimal id=\"price\">1.25</decimal></vars>", vars);

			Assert.AreEqual(3, vars.GetInt("lives"));
			Assert.IsTrue(vars.GetBool("sound"));
			Assert.AreEqual(1.25m, vars.GetDecimal("price"));
		}
	}
}
