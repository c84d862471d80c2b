/*
 * Base for factories that produce per-minigame info. It keeps the historical metrics provider and
 * the progress stats provider passed at construction and exposes both read-only. Subclasses build
 * AllMinigameInfo from them.
 */
using System.Collections.Generic;
using Brimenex.Core;

namespace ZENLALIA.Content.Personalization
{
    public abstract class AbstractMinigameCurrentInfoFactory : IMinigameCurrentInfoFactory
    {
        IHistoricalMetricsProvider m_metricsProvider;
        IProgressStatsProvider m_progressStatsProvider;

        /// <summary>
        /// Each subclass decides whether a read rebuilds the sequence; the Lum-based one queries
        /// its providers again on every get.
        /// </summary>
        public abstract IEnumerable<MiniGameCurrentInfo> AllMinigameInfo { get; }

        public AbstractMinigameCurrentInfoFactory(IHistoricalMetricsProvider _metricsProvider, IProgressStatsProvider _progressStatsProvider)
        {
            m_metricsProvider = _metricsProvider;
            m_progressStatsProvider = _progressStatsProvider;
        }

        public IHistoricalMetricsProvider MetricsProvider
        {
            get
            {
                return m_metricsProvider;
            }
        }

        public IProgressStatsProvider ProgressStatsProvider
        {
            get
            {
                return m_progressStatsProvider;
            }
        }
    }
}
