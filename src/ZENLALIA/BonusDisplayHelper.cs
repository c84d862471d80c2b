/*
 * Sends bonus notifications through a shared queued-notification manager and builds their
 * on-screen headers when the manager calls back. The constructor registers with the manager and
 * Destroy unregisters. DisplayBonus queues the params, and ShowNotification then creates a header
 * under the parent object for FullStar and Custom bonuses only, returning null otherwise. Received
 * events are passed on to this object's own listeners.
 */
namespace ZENLALIA
{
using UnityEngine;
using ValleRia.Events;

public class BonusDisplayHelper : EventDispatcher, IQueuedBriefNotificationClient, IEventReceiver
{
    string m_gameID;
    GameObject m_parent;
    IQueuedBriefNotificationMgr m_notificationMgr;

    public BonusDisplayHelper(string _gameID, IQueuedBriefNotificationMgr _notifMgr, GameObject _parent)
    {
		m_gameID = _gameID;
        m_notificationMgr = _notifMgr;
        m_parent = _parent;
        // The manager calls back through ShowNotification; an instance never passed to Destroy
        // stays registered.
        m_notificationMgr.RegisterClient(this);
    }

    public void Destroy()
    {
        m_notificationMgr.UnregisterClient(this);
    }

    public void DisplayBonus(BonusParams _params)
    {
		m_notificationMgr.AddNotification(_params);
    }

    public IQueuedNotification ShowNotification(IQueuedBriefNotificationInfo _info)
    {
		// Any info that is not BonusParams gets null.
		if(_info is BonusParams) {
			return DoShowNotification(_info as BonusParams);
		}
        return null;
    }

	IQueuedNotification DoShowNotification(BonusParams _params)
	{
		switch(_params.Type) {
		case BonusType.FullStar:
            return ShowHeaderNotification(_params);
		case BonusType.Custom:
			return ShowHeaderNotification(_params);
		default:
			return null;
		}
	}

    IQueuedNotification ShowHeaderNotification(BonusParams _params)
    {
        // Unity's overloaded equality also reports a destroyed parent as null, so headers are
        // skipped once the parent's scene is gone.
        if (m_parent == null)
        {
            ValleRia.Logging.Logger.Error("BonusDisplayHelper has a null parent and will ΝΟΤ display the bonus notification: " + _params + "Make sure there are no 'orphan' instances of the BonusDisplayHelper (maybe a previous GameScene hasn't been destroyed properly).");
            return null;
        }

        var prefab = UnityEngine.Resources.Load<GameObject>("Prefabs/Misc/InGameBonusNotificationHeader");
        // The prefab is loaded on every call and instantiated as a child of the parent object.
        var go = NGUITools.AddChild(m_parent, prefab);

        var notification = go.GetComponent<BonusHeaderNotification>();
        // The name comes from the reward values; time 5, score 100 and moves 0 give
        // "Bonus_header_5_100_0".
        notification.name = string.Format("Bonus_header_{0}_{1}_{2}", _params.Reward.TimeBonus, _params.Reward.ScoreBonus, _params.Reward.MovesBonus);

        ValleRia.Logging.Logger.Debug("Display filter ALLOWED header notification for " + _params);
        notification.Show(m_gameID, _params);

        return notification;
    }

	public void notify(ValleRia.Events.Event _event)
	{
		// Passes every received event on unchanged to this dispatcher's own listeners.
		DispatchEvent(_event);
	}

};
}
