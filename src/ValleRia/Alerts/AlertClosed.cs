/*
 * Event raised when an alert is dismissed, carrying the alert and the button that closed it.
 */
using ValleRia.Events;

namespace ValleRia.Alerts
{
	public class AlertClosed : Event
	{
		// Members
		private Alert m_alert;
		private AlertButtonType m_pressedBtn;

		// Constructor
		public AlertClosed( Alert _alert, AlertButtonType _pressedBtn ) : base( EVENT_ID )
		{
			m_alert = _alert;
			m_pressedBtn = _pressedBtn;
		}

		public Alert Alert
		{
			get { return m_alert; }
		}

		public AlertButtonType PressedButton
		{ 
			get { return m_pressedBtn; }
		}

		public bool IsAffirmative()
		{
			// Only OK and Yes count as affirmative; any other button value returns false.
			return m_pressedBtn == AlertButtonType.OK || m_pressedBtn == AlertButtonType.Yes;
		}

		public const string EVENT_ID = "AlertClosed";
	}
}
