using System;
using System.Collections.Generic;

namespace ValleRia.Alerts
{
	/// <summary>
	/// Base for alert dialogs. Button texts are stored in order, and each subclass reads them by a
	/// fixed index.
	/// </summary>
	public abstract class Alert
	{
		// Members
		private AlertType m_type;
		private string m_title;
		private string m_message;
		private List<String> m_buttons;
		/// <summary>
		/// Context is free text that travels with the alert to whoever handles its closing. It is
		/// never read here.
		/// </summary>
		private string m_context; // This is a custom, OPTIONAL field that can be set by a showing script, and read by responding script, in order to transfer and process a single kind of info, programmed for this specific case.
		// The idea is that this will prevent you from having to create a specific Alert, AlertType and AlertFactory function for your specializied case. On the otherhand it provides the convinience of quick
		// and somewhat dirty integration, and the inconvinient of usability being specific to each respective case.

		// Constructor
		public Alert( string _title, string _message, AlertType _type, List<String> _list )
		{
			m_title = _title;
			m_message = _message;
			m_type = _type;
			m_buttons = _list;
			m_context = null;
		}

		protected IList<String> ButtonTexts
		{
			get { return m_buttons; }
		}

		// Accessors
		public AlertType Type
		{
			get { return m_type; }
		}

		public string Title
		{
			get { return m_title; }
		}

		public string Message
		{
			get { return m_message; }
		}

		public string Context
		{
			get { return m_context; }
			set { m_context = value; }
		}
	}
}
