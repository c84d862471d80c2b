/*
 * An event with the id "NotificationReceived" that carries a received notification's metadata
 * dictionary and gives a shortcut to its "context" entry.
 */
using ValleRia.Events;
using ValleRia.Collections;
using System.Collections.Generic;

namespace ValleRia.Notifications {
	public class NotificationReceivedEvent : Event {
		public const string EVENT_ID = "NotificationReceived";


		//-----------------------------------------------------------------------------
		// PRIVATE MEMBERS
		//-----------------------------------------------------------------------------

		private IDictionary<string, string> m_metadata;

		//-----------------------------------------------------------------------------
		// PUBLIC METHODS
		//-----------------------------------------------------------------------------

		public NotificationReceivedEvent(IDictionary<string, string> _metadata) : base(EVENT_ID) {
			// The dictionary is kept by reference, so later changes by the caller show through
			// Metadata and Context.
			m_metadata = _metadata;
		}

		public IDictionary<string, string> Metadata {
			get { return m_metadata; }
		}

		/// <summary>
		/// Gets the special string emtadata field "context"
		/// </summary>
		/// <value>The context.</value>
		public string Context {
			// The dictionary indexer throws KeyNotFoundException if the metadata has no "context"
			// entry, so Context only works for metadata that includes that key.
			get { return Metadata["context"]; }
		}
		
		public override string ToString() {
			return string.Format("[NotificationReceivedEvent: Metadata={0}]", Metadata.Dump());
		}
	}
}
