namespace ZENLALIA
{
    /// <summary>
    /// Determines insane policy for games that should be activated only if player has ALL stars.
    /// </summary>
    public class AllStarsInsanePolicy : IInsaneActivationPolicy
    {
        private IImmutableGameStats m_stats;


        public AllStarsInsanePolicy(IImmutableGameStats _stats)
        {
            m_stats = _stats;
        }


        /// <summary>
        /// Rank is ignored; completing all stars is enough.
        /// </summary>
        public bool ShouldGoToInsaneMode()
        {
            return m_stats.HasCompletedAllStars;
        }

    }
}
