namespace ValleRia.Actions
{
    /// <summary>
    /// Wraps a decorator action in an "instant" action that finished once the given predicate is true or, if no predicate is given,
    /// when the action has been executed.
    /// </summary>
    public class InstantDecorator : PredicateInstantDecorator
    {
        /// <summary>
        /// The predicate is always true, so this finishes right after the decorated action has been
        /// started, even if that action has not finished.
        /// </summary>
        public InstantDecorator(IAction _action) : base(_action, () => true)
        {
        }
    }
}
