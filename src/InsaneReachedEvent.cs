using ValleRia.Events;

/// <summary>
/// Raised by GameStats when the game goes into its insane round.
/// </summary>
public class InsaneReachedEvent : Event
{
    public const string EVENT_ID = "InsaneReached";

    public InsaneReachedEvent() : base(EVENT_ID)
    {
    }
}
