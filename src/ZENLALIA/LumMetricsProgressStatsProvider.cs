/*
 * Reads player progress from metrics and user state using fixed id patterns: level, XP,
 * per-minigame and per-category skill indices, and an overall index, each with a default when
 * missing. The default constructor binds the lazy metrics and user state singletons, and the other
 * constructor takes both explicitly. MaxLevel probes Luminus resources by name. The minigame skill
 * rank comes from the skill index together with the registered ISkillRankDifficultyPercentProvider
 * service.
 */
using Brimenex.Core;
using Brimenex.GameMetrics;
using Brimenex.State;
using ValleRia;
using Application = ValleRia.Application;

namespace ZENLALIA
{
    /// <summary>
    /// Looks for some metrics and state resources using a naming convention.
    /// </summary>
    public class LumMetricsProgressStatsProvider : IProgressStatsProvider
    {
        IMetricsProvider m_metricsProvider;
        IResourceCollection m_stateProvider;

        public LumMetricsProgressStatsProvider()
        {
            m_metricsProvider = LazyMetricsProvider.Instance;
            m_stateProvider = LazyUserStateProvider.Instance;
        }

        public LumMetricsProgressStatsProvider(IMetricsProvider _metricsProvider, IResourceCollection _stateProvider)
        {
            m_metricsProvider = _metricsProvider;
            m_stateProvider = _stateProvider;
        }

        public int Level
        {
            get { return GetMetrics().Metrics.IntMetrics.GetMetric("player_level", 1); }
        }

        public int MaxLevel
        {
            get
            {
                // Probes Level_2, Level_3 and so on, stopping at the first missing resource. If
                // Level_2 to Level_5 exist, the loop breaks at i = 6 and returns 5. With no
                // Level_2 it returns 1, and if every id up to Level_199 exists it returns 199.
                int i = 2;
                for (; i < 200; i++)
                {
                    string id = string.Format("Level_{0}", i);
                    var resource = Luminus.Instance.GetResource(id);
                    if (resource == null)
                    {
                        break;
                    }
                }
                return i - 1;
            }
        }

        public int XP
        {
            get { return GetState().GetResourceCount("xp"); }
        }

        public int GetMinigameSkillIndex(string _minigame)
        {
            string id = string.Format("skill_game_{0}", _minigame);
            return GetMetrics().Metrics.IntMetrics.GetMetric(id, 0);
        }

        public int GetCategorySkillIndex(string _category)
        {
            string id = string.Format("skill_cat_{0}", _category);
            return GetMetrics().Metrics.IntMetrics.GetMetric(id, 0);
        }

        public int GetOverallPerformanceIndex()
        {
            return GetMetrics().Metrics.IntMetrics.GetMetric("skill_overall", 0);
        }

        public SkillRank GetMinigameSkillRank(string _minigame)
        {
            // The difficulty provider is fetched from the service registry on every call, so the
            // thresholds used are those of whichever provider is registered at that moment.
            return SkillRankUtils.GetRankBySkillIndex(GetMinigameSkillIndex(_minigame), Application.ServicesByType.GetService<ISkillRankDifficultyPercentProvider>());
        }

        private IMetricsProvider GetMetrics()
        {
            return m_metricsProvider;
        }

        private IResourceCollection GetState()
        {
            return m_stateProvider;
        }
    }
}
