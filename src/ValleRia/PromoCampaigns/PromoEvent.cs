namespace ValleRia.PromoCampaigns {
	
	/// <summary>
	/// Container for a promo event.
	/// </summary>
	public sealed class PromoEvent {

		private string m_eventID;
		private PromoEventMeta m_meta;

		/// <summary>
		/// Constructor from passed parameters.
		/// </summary>
		/// <param name="_eventID">Promo event ID.</param>
		/// <param name="_meta">Promo event meta.</param>
		public PromoEvent(string _eventID, PromoEventMeta _meta) {
			m_eventID = _eventID;
			// Meta must be non-null, because DisplayActionType and ToString read through it.
			m_meta = _meta;
		}

		/// <summary>
		/// Promo event's ID.
		/// </summary>
		public string EventID {
			get { return m_eventID; }
		}

		/// <summary>
		/// Convenience getter for <see cref="DisplayActionType"/>.
		/// </summary>
		public string DisplayActionType {
			// Returns an empty string when display_action is absent, since the meta getter falls
			// back to "".
			get { return m_meta.DisplayActionType; }
		}
		
		/// <summary>
		/// Promo event's meta.
		/// </summary>
		public PromoEventMeta Meta {
			get { return m_meta;}
		}

		/// <returns>A string representation of this <see cref="PromoEvent"/> object.</returns>
		public override string ToString() {
			return string.Format("[PromoEvent: EventID={0}, DisplayActionType={1}, Meta={2}]", EventID, DisplayActionType, Meta);
		}
	}
}
