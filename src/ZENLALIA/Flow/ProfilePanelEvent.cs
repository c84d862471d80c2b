/*
 * Event object, built under a fixed identifier, that records which profile panel changed and
 * whether it was shown or hidden; both values are set once in the constructor and then only read.
 */
using UnityEngine;

using ValleRia.Events;

namespace ZENLALIA.Flow {
    public class ProfilePanelEvent : Event
    {
        
		public const string EVENT_ID = "ProfilePanelEvent";

		/// <summary>
		/// The two panel transitions this event can report.
		/// </summary>
		public enum Type { Shown, Hidden }

        ProfilePanel m_panel;
        ProfilePanelEvent.Type m_eventType;

        public ProfilePanelEvent(ProfilePanel _panel, ProfilePanelEvent.Type _eventType)
            : base(EVENT_ID)
        {
            m_panel = _panel;
            m_eventType = _eventType;
        }

        public ProfilePanel Panel
        {
            get { return m_panel; }
        }

        public ProfilePanelEvent.Type EventType
        {
            get { return m_eventType; }
        }

	}

}// namespace ZENLALIA.Flow
