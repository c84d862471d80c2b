/*
 * Contract for recording missing translation entries by dictionary name, word and language, then
 * reading them back by word or all together.
 */
using System.Collections.Generic;

namespace ValleRia.Localization {
	
public interface IMissingEntryHandler {

	void HandleMissingEntry (string _dicName, string _word, string _lang);

	MissingEntry GetMissingEntry (string _word);

	IList<MissingEntry> AllMissingEntries { get; }
}
}	// ValleRia.Localization
