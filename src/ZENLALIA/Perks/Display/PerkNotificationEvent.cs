/*
 * Events raised when a perk notification is shown or removed. Each one carries the notification
 * object, and the event ID constants tell the two kinds apart.
 */
using ValleRia.Events;

namespace ZENLALIA.Perks.Display
{
	public abstract class PerkNotificationEvent : Event
	{				
		private AbstractPerkNotification m_notificationObj;
		
		public PerkNotificationEvent(AbstractPerkNotification _notificationObj, string _eventID):base(_eventID)
		{			
			m_notificationObj = _notificationObj;			
		}
		
		public AbstractPerkNotification Notification
		{
			get { return m_notificationObj; }
		}
		
		public NotificationType NotificationType
		{
			// Read from the notification on each access, so it reports Header or FullScreen
			// according to the notification's subclass.
			get { return Notification.SupportedNotificationType; }
		}		
	}
	
	public class PerkNotificationShown : PerkNotificationEvent
	{
		public const string EVENT_ID = "PerkNotificationShown";

		public PerkNotificationShown(AbstractPerkNotification _notification):base(_notification, EVENT_ID)
		{			
		}

		
	}
	
	public class PerkNotificationRemoved : PerkNotificationEvent
	{
		public const string EVENT_ID = "PerkNotificationRemoved";

		public PerkNotificationRemoved(AbstractPerkNotification _notification):base(_notification, EVENT_ID)
		{			
		}						
	}
}
