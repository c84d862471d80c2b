using ValleRia.Application.AppStateChange;
using ValleRia.Core;


namespace ValleRia.LocalNotifications
{

    public class LocalNotificationServiceFactory : ILocalNotificationServiceFactory
    {
        private AbstractAppStateChangeHelper m_focusChangeHelper;

        public LocalNotificationServiceFactory(AbstractAppStateChangeHelper _changeHelper)
        {
            m_focusChangeHelper = _changeHelper;
        }

        public ILocalNotificationService LocalNotificationService
        {
            get
            {
                var ids = new NotificationIdsStorage(SW.Storage);
#if UNITY_EDITOR
                return new NoopNotificationService();
#else
                return new AndroidNotificationService(ids, m_focusChangeHelper);
#endif
            }
        }
    }
}
