namespace ZENLALIA
{
    /// <summary>
    /// Determines insane activation policy for games that should always activate InsaneMode at start of minigame.
    /// </summary>
    public class ForceTrueInsanePolicy : IInsaneActivationPolicy
    {
        public ForceTrueInsanePolicy()
        { }


        /// <summary>
        /// Ignores stats, so insane mode starts whenever a minigame starts.
        /// </summary>
        public bool ShouldGoToInsaneMode()
        {
            return true;
        }

    }

}
