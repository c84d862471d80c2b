/*
 * Connects perk execution events to the notification queue manager and to the views that display
 * them. DisplayAppliedPerk only enqueues the event. ShowNotification asks the filter for a
 * notification type, then builds a header notification itself or hands full-screen ones to
 * FullscreenDisplayHelper. Events passed to notify are re-raised from this object. The helper
 * registers with the manager when constructed and unregisters in Destroy.
 */
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Application;

namespace ZENLALIA.Perks.Display
{
	/**
	 * Helper for displaying ingame perk notifications.
	 **/
	public class PerkDisplayHelper : EventDispatcher, IPerkDisplayCoordinator, IQueuedBriefNotificationClient
	{				
		private IPerkDisplayFilter m_filter;
		private UnityEngine.GameObject m_parent;
		private FullscreenDisplayHelper m_fullscreenHelper;
		private IQueuedBriefNotificationMgr m_notificationMgr;

		public PerkDisplayHelper(IQueuedBriefNotificationMgr _notifMgr, UnityEngine.GameObject _parent, IPerkDisplayFilter _filter)
		{			
			m_parent = _parent;
			m_filter = _filter;
			m_notificationMgr = _notifMgr;
			// Because registration happens in the constructor, every instance stays registered
			// with the manager until Destroy is called.
			m_notificationMgr.RegisterClient(this);
			m_fullscreenHelper = new FullscreenDisplayHelper(m_parent);
		}
		
		public void Destroy()
		{
			m_notificationMgr.UnregisterClient(this);
		}
		
		public void DisplayAppliedPerk(PerkExecutionEvent _event)
		{									
			m_notificationMgr.AddNotification(_event);
		}

		public IQueuedNotification ShowNotification(IQueuedBriefNotificationInfo _info)
		{	        
	        	// Info of any other type yields null, so nothing is shown for it.
	        	if(_info is PerkExecutionEvent)
	        	{
	        		return DoShowNotification(_info as PerkExecutionEvent);	        		
        		}        	        	        	
	        	return null;
        }

		private IQueuedNotification DoShowNotification(PerkExecutionEvent _event)
		{			
			// The filter is asked once per call. With MaxUsePerkDisplayFilter this call also
			// counts the use, so asking it anywhere else would consume the limit.
			switch(m_filter.DisplayTypeForPerkEffect(_event.PerkID, _event.EffectType))
			{
				case NotificationType.Header:
            		return ShowHeaderNotification(_event.PerkID, _event.EffectType);
            	case NotificationType.FullScreen:
            		return ShowFullscreenNotification(_event.PerkID, _event.EffectType);
                case NotificationType.None:                   
                    Logger.Debug("Display filter BLOCKED notification for " + _event.PerkID + ": " + _event.EffectType);
                    return null;
                default:
                    return null;
            }			
        }

        private IQueuedNotification ShowHeaderNotification(string _perkID, string _effectType)
        {
            // This is the same null-parent guard as the full-screen path: nothing is created and
            // null goes back to the caller.
            if (m_parent == null)
            {
                Logger.Error("PerkDisplayHelper has a null parent and will ΝΟΤ display the perk notification: " + _perkID + " (" + _effectType + "). Make sure there are no 'orphan' instances of the PerkDisplayHelper (maybe a previous GameScene hasn't been destroyed properly).");
                return null;
            }
            UnityEngine.GameObject prefab = UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Petbots/InGamePerkNotificationHeader");
            PerkHeaderNotification notification = (NGUITools.AddChild(m_parent, prefab)).GetComponent<PerkHeaderNotification>();
            notification.name = "Perk_header_" + _perkID + "[" + _effectType + "]";
            Logger.Debug("Display filter ALLOWED header notification for " + _perkID + ": " + _effectType, null);
            notification.Show(_perkID, _effectType);
            return notification;
        }
		
		private IQueuedNotification ShowFullscreenNotification(string _perkID, string _effectType)
		{
			return m_fullscreenHelper.ShowNotification(_perkID, _effectType);
		}				
		
		//Re-dispatching show/hide notification events. We put them here for ease of registration on the client side.
        public void notify(Event _event)
        {                                    
	        // Any event passed in is re-raised unchanged to listeners of this helper.
	        DispatchEvent(_event);            
        }
        
        
	}
}
