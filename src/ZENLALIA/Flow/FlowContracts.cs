namespace ZENLALIA.Flow
{
    /// <summary>
    /// A set of actions handed to a panel or screen through the action pack pull service.
    /// </summary>
    public interface IActionPack
    {
    }

    /// <summary>
    /// Flags kept for the signed-in user, following the user across devices.
    /// </summary>
    public interface IPerUserFlagMgr : IFlagMgr
    {
    }

    /// <summary>
    /// Flags kept on this device, whichever user is signed in.
    /// </summary>
    public interface IPerDeviceFlagMgr : IFlagMgr
    {
    }

    /// <summary>
    /// Completion of the tutorial sections.
    /// </summary>
    public interface ITutorialMgr
    {
        bool GetFlag(TutorialSection _section);
        bool GetFlag(string _sectionName);
        void SetFlagTrue(TutorialSection _section);
    }
}
