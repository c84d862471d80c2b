using System;

/// <summary>
/// Provides stats about the current game.
/// </summary>
public interface IGameplayStatsProvider
{
    /// <summary>
    /// The current game stats being tracked.
    /// </summary>
    IImmutableGameStats Stats { get; }

    /// <summary>
    /// Gets the duration of the current session.
    /// </summary>
    /// <value>The duration of the session.</value>
    TimeSpan SessionDuration
    {
        get;
    }

    /// <summary>
    /// Gets the duration of the current level.
    /// </summary>
    /// <value>The duration of the current level.</value>
    TimeSpan CurrentLevelDuration
    {
        // Getter only, so this interface gives callers no way to reset the level timer.
        get;
    }
}
