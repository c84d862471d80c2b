// Stand-in for the Prime31 Google Cloud Messaging plugin: no push service is reachable, so registering always fails.
namespace Prime31
{
	public static class GoogleCloudMessaging
	{
		public static void register(string gcmSenderId)
		{
			GoogleCloudMessagingManager.RaiseRegistrationFailed("push messaging is not reachable from this machine");
		}
	}
}
