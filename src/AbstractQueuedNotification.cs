/*
 * Supplies the shared pieces of a queued notification: inspector-assigned title, description and
 * icon widgets exposed to subclasses, and event dispatch passed straight to a private
 * EventDispatcher. Subclasses call DispatchEvent to raise shown and removed events. Those events
 * reach whatever receivers were added through AddListener, such as the queue manager.
 */
using ValleRia.Events;
/// <summary>
/// Provides default implementation of IQueuedNotification. This class exists to prevent the need to copy/paste boilerplate
/// implementations of practically the same class over and over. Inherit with impunity.
/// </summary>
public abstract class AbstractQueuedNotification : UnityEngine.MonoBehaviour, IQueuedNotification, IEventDispatcher
{
    public UILabel m_titleLabel;
    public UILabel m_descrLabel;
    public UISprite m_icon;

    /// <summary>
    /// Created with each component instance, so every notification keeps its own listener list.
    /// </summary>
    private EventDispatcher m_dispatcher = new EventDispatcher();

    /// <summary>
    /// Exposes the host object so the queue manager can destroy it once the notification reports
    /// its removal.
    /// </summary>
    public UnityEngine.GameObject GameObj
    {
        get
        {
            return gameObject;
        }
    }

    protected UILabel TitleLabel
    {
        get
        {
            return m_titleLabel;
        }
    }

    protected UILabel DescrLabel
    {
        get
        {
            return m_descrLabel;
        }
    }

    protected UISprite IconSprite
    {
        get
        {
            return m_icon;
        }
    }
    
    #region IEventDispatcher implementation
    public void AddListener(ValleRia.Events.IEventReceiver _listener)
    {
        m_dispatcher.AddListener(_listener);
    }

    public void AddListener(ValleRia.Events.IEventReceiver _listener, int _priority)
    {
        m_dispatcher.AddListener(_listener, _priority);
    }
    
    public void RemoveListener(ValleRia.Events.IEventReceiver _listener)
    {
        m_dispatcher.RemoveListener(_listener);
    }

    public bool HasListener(ValleRia.Events.IEventReceiver _listener)
    {
        return m_dispatcher.HasListener(_listener);
    }

    public void DispatchEvent(ValleRia.Events.Event _event)
    {
        m_dispatcher.DispatchEvent(_event);
    }
    #endregion
}
