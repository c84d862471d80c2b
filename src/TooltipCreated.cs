/*
 * Event that carries a newly created Tooltip, typed by EVENT_ID so that listeners can filter on
 * it.
 */
using ValleRia.Events;

public class TooltipCreated : Event
{
    public static string EVENT_ID = "TooltipCreated";

    private Tooltip m_object;

    #region Public method

    public TooltipCreated(Tooltip _obj)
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
