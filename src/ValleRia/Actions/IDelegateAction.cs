namespace ValleRia.Actions
{
    /// <summary>
    /// An action that runs a delegate.
    /// </summary>
    public interface IDelegateAction : IAction
    {
    }
}
