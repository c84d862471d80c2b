/*
 * Holds what StatsBuilder.Analyze computes for a dictionary: counts, per-language usage, the
 * average number of translations per lemma, and per-word lists of missing and empty translations.
 */
using System.Collections.Generic;

namespace ValleRia.Localization {
	public class DictionaryStats {

		public int TotalWords { get; set; }

		/// <summary>
		/// Derived from Languages, so it throws while Languages is unset.
		/// </summary>
		public int TotalLanguages {
			get {
				return Languages.Count;
			}
		}

		public List<string> Languages { get; set; }

		public Dictionary<string, int> UsagePerLanguage { get; set; }

		public float AverageTranslationsPerLemma { get; set; }

		public Dictionary<string, List<string>> MissingTranslations { get; set; }

		public Dictionary<string, List<string>> EmptyTranslations { get; set; }
        
		public override string ToString() {
			// The dictionaries print as their type names, not as their contents.
			return string.Format("[DictionaryStats: TotalLemmas={0}, Languages={1}, UsagePerLanguage={2}, AverageTranslationsPerLemma={3}, MissingTranslations={4}, EmptyTranslations={5}, ]", TotalWords, string.Join(", ", Languages.ToArray()), UsagePerLanguage, AverageTranslationsPerLemma, MissingTranslations, EmptyTranslations);
		}

	}

}
