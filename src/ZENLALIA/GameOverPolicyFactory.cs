/*
 * GameOverPolicySetup is a read-only bundle holding every parameter either kind of policy could
 * need. CreatePolicy reads only the fields for the branch chosen by IsTimed. The timed branch
 * builds a standard countdown and a TimedGameOverPolicy. The untimed branch builds a
 * MovesGameOverPolicy. Both results are wrapped in InsaneWrongAnswerGameOverDecorator, so callers
 * always get the decorator.
 */
using System;
using ValleRia.Tick;
using ValleRia.Utils.Time;

namespace ZENLALIA
{
    /*! \brief A container class to provide a uniform way of creating game over policies.
    */
    public class GameOverPolicySetup
    {
        /// <summary>
        /// Selects the branch in CreatePolicy. When it is true, MaxLevel and UntimedMaxInsaneRounds
        /// are ignored. When it is false, the countdown and warning fields are ignored.
        /// </summary>
        bool m_isTimed;
        TimeSpan m_duration;
        ITickAgent m_tickAgent;
        TimeSpan m_warning;
        TimeSpan m_criticalWarning;
        TimeSpan m_softWarning;
        int m_maxLevel;
        int m_untimedMaxInsaneRounds;
        /// <summary>
        /// Passed only to the decorator that wraps both kinds of policy.
        /// </summary>
        IImmutableGameStats m_stats;
      
        public GameOverPolicySetup(bool _isTimed, TimeSpan _duration, ITickAgent _tickAgent,
                                    TimeSpan _warning, TimeSpan _criticalWarning, TimeSpan _softWarning,
                                    int _maxLevel, int _untimedMaxInsaneRounds, IImmutableGameStats _stats)
        {
            m_isTimed = _isTimed;
            m_duration = _duration;
            m_tickAgent = _tickAgent;
            m_warning = _warning;
            m_criticalWarning = _criticalWarning;
            m_softWarning = _softWarning;
            m_maxLevel = _maxLevel;
            m_untimedMaxInsaneRounds = _untimedMaxInsaneRounds;
            m_stats = _stats;
        }

        public bool IsTimed { get { return m_isTimed; } }
        public TimeSpan Duration { get { return m_duration; } }
        public ITickAgent TickAgent { get { return m_tickAgent; } }
        public TimeSpan Warning { get { return m_warning; } }
        public TimeSpan CriticalWarning { get { return m_criticalWarning; } }
        public TimeSpan SoftWarning { get { return m_softWarning; } }
        public int MaxLevel { get { return m_maxLevel; } }
        public int UntimedMaxInsaneRounds { get { return m_untimedMaxInsaneRounds; } }
        public IImmutableGameStats Stats { get { return m_stats; } }
    }

    public class GameOverPolicyFactory
    {
        public GameOverPolicyFactory() {}
        static public IGameOverPolicy CreatePolicy(GameOverPolicySetup _setup)
        {
            IGameOverPolicy basePolicy;
            if (_setup.IsTimed)
                basePolicy = new TimedGameOverPolicy(
                    CountDownFactory.CreateStandardCountdown(
                        _setup.Duration, _setup.TickAgent, _setup.Warning, "critical_warning"
                        ),
                    _setup.CriticalWarning, _setup.SoftWarning);
            else
                basePolicy = new MovesGameOverPolicy(_setup.MaxLevel, _setup.UntimedMaxInsaneRounds);

            // Wrapping happens in both branches, so the insane wrong-answer check applies to timed
            // and move-limited games alike.
            return new InsaneWrongAnswerGameOverDecorator(_setup.Stats, basePolicy);
        }

    }
}
