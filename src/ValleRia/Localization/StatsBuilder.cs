/*
 * Walks each word of the dictionary once. It counts non-blank translations per language, and for
 * each word records the dictionary languages it lacks and the languages whose text is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Localization {

	public static class StatsBuilder {

		public static DictionaryStats Analyze(ILangDictionary _dic) {
			DictionaryStats stats = new DictionaryStats();

			List<string> langs = _dic.Languages.ToList();

			IList<string> allWords = _dic.AllWords;
			int totalWordCount = allWords.Count;
			stats.TotalWords = totalWordCount;
			stats.Languages = langs;

			int totalRawEntries = 0;

			Dictionary<string, int> usagePerLanguage = new Dictionary<string, int>();
			foreach (string lang in langs) {
				usagePerLanguage[lang] = 0;
			}

			Dictionary<string, List<string>> missingTranslations = new Dictionary<string, List<string>>();
			Dictionary<string, List<string>> emptyTranslations = new Dictionary<string, List<string>>();

			foreach (string word in allWords) {
				Lemma lemma = _dic.GetLemma(word);
				List<string> emptyEntries = new List<string>();
				foreach (string lang in lemma.Languages) {
					string searchResults = lemma.GetTranslation(lang, null);
					// Whitespace-only text counts as empty and is left out of usage and the
					// average.
					if (searchResults.Trim() == string.Empty) {
						emptyEntries.Add(lang);
					} else {
						usagePerLanguage[lang]++;
						totalRawEntries++;
					}
				}

				// These are the dictionary languages for which this lemma has no translation at
				// all.
				List<string> missingLanguages = langs.Except(lemma.Languages).ToList();
				if (missingLanguages.Count > 0) {
					missingTranslations[word] = missingLanguages;
				}

				if (emptyEntries.Count  > 0) {
					emptyTranslations[word] = emptyEntries;
				}
			}

			stats.UsagePerLanguage = usagePerLanguage;
			// For example, 25 non-blank translations over 10 words gives 2.5. With zero words, the
			// float division yields NaN.
			stats.AverageTranslationsPerLemma = totalRawEntries / (float)totalWordCount;
			stats.MissingTranslations = missingTranslations;
			stats.EmptyTranslations = emptyTranslations;

			return stats;
		}

	}

}
