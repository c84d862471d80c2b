namespace ValleRia.Actions
{
    public class AutoReset : AbstractActionDecorator
    {
        public AutoReset(IAction _action) : base(_action)
        {
        }

        /// <summary>
        /// Finish dispatches with the state Complete first; Reset then rearms the wrapped action so
        /// it can run again.
        /// </summary>
        protected override void OnDecoratedActionFinished()
        {
            Finish();
            Reset();
        }
    }
}
