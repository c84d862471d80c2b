/*
 * Reads play-history counters from a metrics value provider: completed sessions per play mode,
 * games played per minigame and in total, and the serialized list of recent daily boost sessions.
 * Every read goes through GetProvider, which uses the injected provider or, when none was given,
 * LazyMetricsProvider.Instance at the time of the call. Missing metrics fall back to 0 or an empty
 * string.
 */
using ZENLALIA.Content;
using Brimenex.Core;
using Brimenex.GameMetrics;
using System.Collections.Generic;

namespace ZENLALIA
{
    /// <summary>
    /// Retrieves historical inforamtion from the Lum.GameMetrics library.
    /// </summary>
    public class LumBasedHistoricalMetricsProvider : IHistoricalMetricsProvider
    {
        IMetricsValueProvider m_metrics;

        public LumBasedHistoricalMetricsProvider(IMetricsValueProvider _metrics)
        {
            m_metrics = _metrics;
        }

        public LumBasedHistoricalMetricsProvider()
            : this(null)
        {
        }

        /// <summary>
        /// The provider is resolved on each call rather than stored at construction, so an instance
        /// built with the parameterless constructor reads whatever the lazy singleton returns at
        /// that moment.
        /// </summary>
        private IMetricsValueProvider GetProvider()
        {
            return m_metrics ?? LazyMetricsProvider.Instance;
        }
        #region Sessions

        public int DailyBoostSessionsComplete
        {
            get { return GetProvider().GetMetric<int>(GameScoreConsts.GetTotalSessionsID(PlaySessionMode.DailyBoost), 0); }
        }

        public int CustomWorkoutSessionsComplete
        {
            get { return GetProvider().GetMetric<int>(GameScoreConsts.GetTotalSessionsID(PlaySessionMode.CustomWorkout), 0); }
        }

        public int QuickGameSessionsComplete
        {
            get { return GetProvider().GetMetric<int>(GameScoreConsts.GetTotalSessionsID(PlaySessionMode.QuickGame), 0); }
        }

        #endregion

        public int GetSessionsCompleteInMode(PlaySessionMode _mode)
        {
            switch (_mode)
            {
                case PlaySessionMode.QuickGame:
                    return QuickGameSessionsComplete;
                case PlaySessionMode.CustomWorkout:
                    return CustomWorkoutSessionsComplete;
                case PlaySessionMode.DailyBoost:
                    return DailyBoostSessionsComplete;
                // Any mode other than the three listed falls through to 0.
                default:
                    break;
            }

            return 0;
        }

        public int GetTimesPlayedMinigame(string _minigame)
        {
            // ZENLALIARuleConsts builds the metric id from the "{0}_total_games" pattern and the
            // minigame name.
            return GetProvider().GetMetric<int>(ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}_total_games", _minigame), 0);
        }

        public int GetTimesPlayedAnyMinigame()
        {
            return GetProvider().GetMetric<int>("total_games", 0);
        }

        public int GetTimesPlayedAnyMinigameLegacy()
        {
            return GetProvider().GetMetric<int>("total_games_migrated", 0);
        }

        /// <summary>
        /// Subtracts the migrated count from the overall total. For example, 12 total games with 5
        /// migrated gives 7, and a migrated count larger than the total gives a negative result.
        /// </summary>
        public int GetTimesPlayedAnyMinigameInThisVersion()
        {
            return GetTimesPlayedAnyMinigame() - GetTimesPlayedAnyMinigameLegacy();
        }

        public IEnumerable<IEnumerable<string>> MostRecentDailyBoostSessions
        {
            get
            {
                // A missing metric yields an empty string, which is passed to the unserializer as
                // it is.
                var serialized = GetProvider().GetMetric<string>("recent_daily_boosts", string.Empty);
                return AbstractSessionFactoryUnserializer.Unserialize(serialized);
            }
        }



    }

}
