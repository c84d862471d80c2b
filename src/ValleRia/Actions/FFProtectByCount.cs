namespace ValleRia.Actions
{
    /// <summary>
    /// A FFProtect decorator that stops protecting the decorated action after a number of FF steps has been declined.
    /// </summary>
    public class FFProtectByCount : AbstractActionDecorator
    {
        #region Fields

        /// <summary>
        /// Fast-forward requests still to be declined; it goes down on every request, including
        /// ones that are let through.
        /// </summary>
        private int m_protectionCount;

        #endregion

        #region Construction

        public FFProtectByCount(IAction _action) : this(_action, int.MaxValue)
        {
        }

        public FFProtectByCount(IAction _action, int _protectionCount) : base(_action)
        {
            m_protectionCount = _protectionCount;
        }

        #endregion

        #region AbstractAction hooks

        protected override void ApplyFastForwardSpeed(bool _recursive)
        {
            // With a count of 2, the first two requests are declined and the third reaches the
            // decorated action.
            if (m_protectionCount <= 0)
            {
                DecoratedAction.FastForward(_recursive);
            }
            // Decremented without a bound; with int.MinValue this wraps around to int.MaxValue.
            --m_protectionCount;
        }

        #endregion
    }
}
