using ValleRia.Events;

namespace ValleRia.PushNotifications
{
    /// <summary>
    /// This class registers with Google Cloud Messaging and resolves with the received token or error.
    /// </summary>
    public class AndroidTokenProvider : AbstractTokenProvider
    {
        #region constructor

        public AndroidTokenProvider(string _googleProjectNumber)
        {
            // Both outcomes resolve through the same method, with exactly one of token or error
            // set. The handlers are attached before register is called, so a fast reply is not
            // missed.
            Prime31.GoogleCloudMessagingManager.registrationSucceededEvent += (string token) => { ResolveWithToken(token, null); };
            Prime31.GoogleCloudMessagingManager.registrationFailedEvent += (string errorMsg) => { ResolveWithToken(null, errorMsg); };
            Prime31.GoogleCloudMessaging.register(_googleProjectNumber);
        }

        #endregion
    }
}
