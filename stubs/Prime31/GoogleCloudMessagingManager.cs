// Stand-in for the Prime31 Google Cloud Messaging plugin: the registration events.
using System;

namespace Prime31
{
	public static class GoogleCloudMessagingManager
	{
		public static event Action<string> registrationSucceededEvent;
		public static event Action<string> registrationFailedEvent;

		internal static void RaiseRegistrationFailed(string _error)
		{
			var handler = registrationFailedEvent;
			if(handler != null) { handler(_error); }
		}
	}
}
