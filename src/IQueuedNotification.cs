using ValleRia.Events;
using UnityEngine;

/// <summary>
/// Interface for a queued notification.
/// </summary>
public interface IQueuedNotification : IEventDispatcher
{
    /// <summary>
    /// Gets the root game object for this notification.
    /// </summary>
    /// <value>The game object.</value>
    GameObject GameObj
    {
        // Getter only; it hands out the root GameObject rather than a component.
        get;
    }
}
