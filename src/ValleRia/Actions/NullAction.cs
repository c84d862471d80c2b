namespace ValleRia.Actions
{
    /// <summary>
    /// A NullAction is an action that simply finishes when it's executed.
    /// Consumers are discouraged from working with this class directly, but instead use <see cref="ActionIsNull"/>.
    /// </summary>
    public sealed class NullAction : AbstractAction
    {
        public NullAction()
        {
        }

        protected override void ExecuteNow()
        {
            Finish();
        }

        public override string ToString()
        {
            return "[NullAction]";
        }

        public static bool ActionIsNull(IAction _action)
        {
            // A null reference and a NullAction count the same, as neither does any work.
            return _action == null || _action is NullAction;
        }
    }
}
