/*
 * Declares the play session director, the session enums and the read-only session view.
 * IPlaySessionDirector only starts a session and exposes an IPlaySessionInfoProvider. That
 * provider reports state, type, mode, difficulty, configuration, metrics and the game list with
 * current and upcoming positions, and it dispatches events.
 */
using System;
using System.Collections.Generic;

namespace ZENLALIA
{
    public interface IPlaySessionDirector
    {
        /// <summary>
        /// Instructs the work-flow director to start the session, considered to be "Start" in the 
        /// most generic context
        /// </summary>
        void Start();

        IPlaySessionInfoProvider SessionInfo { get; }
    }

    public enum PlaySessionState
    {
        NotStarted,
        Ongoing,
        Complete
    }

    /// <summary>
    /// PlaySessionCardinality has the same member names and values as PlaySessionType but is a
    /// distinct type, so moving between them needs an explicit cast.
    /// </summary>
    public enum PlaySessionType
    {
        Single,
        Composite
    }

    public enum PlaySessionCardinality
    {
        Single,
        Composite
    }

    public enum PlaySessionMode
    {
        QuickGame,
        DailyBoost,
        CustomWorkout
    }

    public enum PlayDifficultyType
    {
        Fixed,
        SkillBased,
        Relaxed,
        Insane
    }

    public interface IPlaySessionInfoProvider : ValleRia.Events.IEventDispatcher
    {
        PlaySessionState CurrentState { get; }
        PlaySessionType SessionType { get; }
        /// <summary>
        /// The only settable member, so the difficulty type can change through an existing session
        /// view.
        /// </summary>
        PlayDifficultyType DifficultyType { get; set; }
        PlaySessionMode SessionMode { get; }
        SessionConfig SessionConfiguration { get; }
        IDifficultyConfig DifficultyConfig { get; }
        string CurrentGame { get; }
        string UpcomingGame { get; }
        string CurrentlyActiveOrUpcomingGame { get; }
        int CurrentGameIndex { get; }
        int CurrentlyActiveOrUpcomingIndex { get; }
        IList<string> AllGames { get; }
        bool IsAtLastGame { get; }

        Brimenex.GameMetrics.IMetricsValueProvider Metrics { get; }
    }
}
