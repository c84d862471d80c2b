using ValleRia.Events;

namespace ValleRia.Crashes
{
    /// <summary>
    /// The app's crash history (SW.CrashHistory), which also tells its listeners of each crash
    /// recorded.
    /// </summary>
    public interface ICrashHistoryMgr : ICrashHistory, IEventDispatcher
    {
    }

} // namespace ValleRia.Crashes
