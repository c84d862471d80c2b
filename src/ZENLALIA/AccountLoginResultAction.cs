namespace ZENLALIA
{
    /// <summary>
    /// Represents the details of actions taken based on the result of an account login.
    /// E.g., which dialog to show, which initial tab to user, etc.
    /// </summary>
    public enum AccountLoginResultAction
    {
        /// <summary>
        /// DoNothing is pinned to 0, so a default value is DoNothing. The later members follow as
        /// 1, 2 and 3.
        /// </summary>
        DoNothing = 0,
        StartDailyBoostImmediately,
        AskToStartDailyBoost,
        ShowAccountBenefits
    }
}
