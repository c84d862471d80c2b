/*
 * Event that carries a Tooltip being destroyed. Tooltip raises it from OnDestroy, so the object is
 * already being torn down when listeners receive it.
 */
using ValleRia.Events;

public class TooltipDestroyed : Event
{
    public static string EVENT_ID = "TooltipDestroyed";

    private Tooltip m_object;

    #region Public method

    public TooltipDestroyed(Tooltip _obj)
        : base(EVENT_ID)
    {
        m_object = _obj;
    }

    #endregion

    #region Public properties

    public Tooltip TooltipObject
    {
        get
        {
            return m_object;
        }
    }

    #endregion
}
