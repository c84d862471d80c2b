/*
 * Describes how a word and its domain combine into one dictionary key: the separator string and
 * whether the word or the domain comes first.
 */
namespace ValleRia.Localization {
	public class DomainConfiguration {

		public enum FormatType {
			WordFirst,
			DomainFirst
		}

		private string m_separator;
		private FormatType m_formatType;

		public DomainConfiguration(string _separator, FormatType _type) {
			m_separator = _separator;
			m_formatType = _type;
		}

		public string Separator {
			get {
				return m_separator;
			}
		}

		/// <summary>
		/// Always formatted with the word as {0} and the domain as {1}. With separator ".",
		/// WordFirst gives "title.menu" and DomainFirst gives "menu.title".
		/// </summary>
		public string StringFormat {
			get {
				if (m_formatType == FormatType.WordFirst) {
					return "{0}" + m_separator + "{1}";
				} else {
					return "{1}" + m_separator + "{0}";
				}
			}
		}

	}

}
