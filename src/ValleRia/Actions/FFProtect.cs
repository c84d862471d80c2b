namespace ValleRia.Actions
{
    /// <summary>
    /// Decorator that does not allow the decorated action to go fast forward.
    /// </summary>
    public class FFProtect : FFProtectByCount
    {
        #region Construction

        /// <summary>
        /// Uses the unlimited count, so fast-forward requests are always declined.
        /// </summary>
        public FFProtect(IAction _action) : base(_action)
        {
        }

        #endregion
    }
}
