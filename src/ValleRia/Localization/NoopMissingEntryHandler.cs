/*
 * A missing-entry handler that ignores every report, never finds an entry and returns a new empty
 * list.
 */
using System.Collections.Generic;

namespace ValleRia.Localization {
	public class NoopMissingEntryHandler : IMissingEntryHandler {

		public void HandleMissingEntry(string _dicName, string _word, string _lang) {
			// does nothing
		}

		public MissingEntry GetMissingEntry(string _word) {
			return null;
		}

		public IList<MissingEntry> AllMissingEntries {
			get {
				return new List<MissingEntry>();
			}
		}

	}

}
