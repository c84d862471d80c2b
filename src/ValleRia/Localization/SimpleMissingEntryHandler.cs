/*
 * Forwards each missing-entry report to the given action. It keeps nothing, so lookups return null
 * and the entry list is always a new empty one.
 */
using System;
using System.Collections.Generic;

namespace ValleRia.Localization {

	public class SimpleMissingEntryHandler : IMissingEntryHandler {

		private Action<string, string, string> m_action;

		public SimpleMissingEntryHandler(Action<string, string, string> _action) {
			m_action = _action;
		}

		public void HandleMissingEntry(string _dicName, string _word, string _lang) {
			m_action(_dicName, _word, _lang);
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
