/*
 * Defines the login success, login failure and logout account events. Each passes its own fixed
 * event ID to a shared base that records the social connection type.
 */
using ValleRia.Events;

namespace ZENLALIA
{
	public class AccountLoginSuccess : AbstractAccountEvent
	{
		public const string EVENT_ID = "AccountLoginSuccess";

		public AccountLoginSuccess (PrimarySocialConnection _type) : base (EVENT_ID, _type)
		{
		}
	}

	public class AccountLoginFailure : AbstractAccountEvent
	{
		public const string EVENT_ID = "AccountLoginFailure";

		/// <summary>
		/// The failure reason is stored exactly as the caller passes it in.
		/// </summary>
		public readonly string FailReason;

		public AccountLoginFailure (PrimarySocialConnection _type, string _reason) : base (EVENT_ID, _type)
		{
			FailReason = _reason;
		}
	}

	public class AccountLogout : AbstractAccountEvent
	{
		public const string EVENT_ID = "AccountLogout";

		public AccountLogout (PrimarySocialConnection _type) : base (EVENT_ID, _type)
		{
		}
	}

	/// <summary>
	/// Subclasses supply the event ID, and this base keeps the connection type the event refers to.
	/// </summary>
	public abstract class AbstractAccountEvent : Event
	{
		public readonly PrimarySocialConnection ConnectionType;

		public AbstractAccountEvent (string _eventID, PrimarySocialConnection _type) : base (_eventID)
		{
			ConnectionType = _type;
		}
	}
}
