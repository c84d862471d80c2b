/*
 * Chooses a parser for a string source. It first treats the string as a file path and picks a
 * parser by name or extension. If that gives nothing or throws, it scans the content for an XML
 * declaration. If neither works, it throws ArgumentException.
 */
using System;
using System.Text.RegularExpressions;

namespace ValleRia.Localization {

	public class StandardParserFactory : IParserFactory {

		public StandardParserFactory() {
		}

		public IParser GetParser(object _contentSource) {
			string content = _contentSource as string;
			if (content == null) {
				throw new ArgumentException("Invalid content source. Expected string but got " + _contentSource);
			}

			IParser parser = null;

			// Exceptions from treating the content as a path are swallowed, so content scanning
			// still runs.
			try {
				parser = GetParserByFileType(content);
				if (parser != null) {
					return parser;
				}
			} catch (Exception) {
				// do nothing
			}

			parser = GetParserByScanningContentString(content);
			if (parser != null) {
				return parser;
			}

			// The message shows at most the first 70 characters of the source.
			throw new ArgumentException("No standard parser found for source '" + content.Substring(0, Math.Min(70, content.Length)) + "'. If you are using a custom content source for localized content, you need to use a custom parser factory.");
		}

		private IParser GetParserByFileType(string _filepath) {
			string filename = System.IO.Path.GetFileName(_filepath);
			// The pattern is unanchored and case-sensitive, so "strings.xml" and "strings-fr.xml"
			// both match anywhere in the file name.
			if (Regex.IsMatch(filename, @"strings[-]?[a-z]*\.xml")) {
				return new AndroidXMLParser(FindAndroidLanguage(System.IO.Path.GetFileNameWithoutExtension(_filepath)));
			}

			string ext = System.IO.Path.GetExtension(_filepath);
			// Any other .xml file gets the generic XMLParser.
			if (ext.ToLowerInvariant() == ".xml") {
				return new XMLParser();
			}
			return null;
		}

		private IParser GetParserByScanningContentString(string _content) {
			if (_content.Contains("<?xml")) {
				return new XMLParser();
			}
			return null;
		}

		/// <summary>
		/// Takes the last dash-separated part as the language, so "strings-fr" gives "fr", while a
		/// name without a dash gives "en".
		/// </summary>
		private string FindAndroidLanguage(string _filename) {
			string[] parts = _filename.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 1) {
				return "en";
			} else {
				return parts[parts.Length - 1];
			}
		}

	}

}
