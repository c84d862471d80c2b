/*
 * Gates touch input with a flag that can be switched off, then switched back on either directly or
 * after a delay through a TickHelper timeout. Every direct allow or block first removes any
 * pending timeout, so an older scheduled re-enable cannot undo it. Destroy removes a pending
 * timeout when the owner goes away.
 */
using System;
using ValleRia.Tick;

public delegate void TouchesEnabledHandler(object _sender);

public interface ITouchFilter
{
    void AllowTouches ();
    void BlockTouches ();
    void BlockTouches (TimeSpan _enableAfter);
    void Destroy ();
    bool AreTouchesAllowed { get; }
}


public class TouchFilter:ITouchFilter
{
    #region Constructors
    
    /// <summary>
    /// The flag keeps its default of false here, so touches stay blocked until the delay elapses.
    /// </summary>
    public TouchFilter (TimeSpan _enableDelay)
    {
        m_timeout = TickHelper.SetTimeout (_enableDelay, (_dt) => m_touchesEnabled = true);
    }

    public TouchFilter (bool _enabled)
    {
        m_touchesEnabled = _enabled;
    }
    public TouchFilter() :this(true) {}
    #endregion
    
    #region Public
    public void AllowTouches ()
    {
        ClearTimeout ();
        m_touchesEnabled = true;
    }
    
    public void BlockTouches ()
    {
        ClearTimeout ();
        m_touchesEnabled = false;
    }

    /// <summary>
    /// Blocks touches now and re-enables them after the delay. Calling it again restarts the wait,
    /// because BlockTouches clears the previous timeout.
    /// </summary>
    public void BlockTouches (TimeSpan _enableAfter)
    {
        BlockTouches ();
        ScheduleEnable (_enableAfter);
    }

    public void Destroy ()
    {
        ClearTimeout ();
    }
    
    public bool AreTouchesAllowed
    {
        get { return m_touchesEnabled == true; }
    }
    #endregion
    
    #region Private
    private void ScheduleEnable (TimeSpan _enableDelay)
    {
        m_timeout = TickHelper.SetTimeout (_enableDelay, (_dt) => m_touchesEnabled = true);
    }
    private void ClearTimeout ()
    {
        TickHelper.RemoveReceiver (m_timeout);
    }

    private bool m_touchesEnabled;
    private TickReceiver m_timeout;
    #endregion
}
