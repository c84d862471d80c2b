using ValleRia.Events;

namespace ValleRia.Crashes
{
    /// <summary>
    /// Detects crashes and sends an UnhandledException event to its listeners for each.
    /// </summary>
    public interface ICrashDetector : IEventDispatcher
    {
    }

} // namespace ValleRia.Crashes
