using ValleRia.Events;

namespace Brimenex.DeviceInfo
{
	/// <summary>
	/// Dispatched when the server answered an auth method submission ("send_auth_method").
	/// </summary>
	public class AuthSubmitResult : Event
	{
		public const string EVENT_ID = "AuthSubmitResult";

		public AuthSubmitResult(bool _success) : base(EVENT_ID)
		{
		}
	}
}
