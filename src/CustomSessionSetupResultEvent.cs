using System.Collections.Generic;
using ValleRia.Events;

/// <summary>
/// Raised by CreateSessionPanel when it closes, with the games selected for the session.
/// </summary>
public class CustomSessionSetupResultEvent : Event
{
    public const string EVENT_ID = "CustomSessionSetupResult";

    public CustomSessionSetupResultEvent(CustomSessionSetupResultType _result, IList<string> _minigames) : base(EVENT_ID)
    {
        Result = _result;
        Minigames = _minigames;
    }

    public CustomSessionSetupResultType Result { get; private set; }

    public IList<string> Minigames { get; private set; }
}
