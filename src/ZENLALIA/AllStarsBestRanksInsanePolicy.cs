using ValleRia.Application;

namespace ZENLALIA
{
    /// <summary>
    /// Determines insane policy for games that should be activated only if player has ALL stars and has best rank in game.
    /// </summary>
    public class AllStarsBestRanksInsanePolicy : IInsaneActivationPolicy
    {
        private IImmutableGameStats m_stats;


        public AllStarsBestRanksInsanePolicy(IImmutableGameStats _stats)
        {
            m_stats = _stats;
        }


        /// <summary>
        /// Looks up IProgressStatsProvider on every call, so it must be registered by then. Only
        /// Advanced or Expert counts as a best rank.
        /// </summary>
        public bool ShouldGoToInsaneMode()
        {
            var progressProvider = ServicesByType.GetService<IProgressStatsProvider>();

            SkillRank gameRank = progressProvider.GetMinigameSkillRank(m_stats.GameID);
            return m_stats.HasCompletedAllStars && (gameRank == SkillRank.Advanced || gameRank == SkillRank.Expert);
        }

    }

}
