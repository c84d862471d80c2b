using ValleRia.Application;

namespace ZENLALIA.Flow
{
    /// <summary>
    /// Keeps each tutorial section's completion as a per-user flag, under the key that
    /// TutorialSectionUtils gives the section.
    /// </summary>
    public class TutorialMgr : ITutorialMgr
    {
        public TutorialMgr()
        {
        }

        public bool GetFlag(TutorialSection _section)
        {
            return GetFlag(_section.GetSectionName());
        }

        public bool GetFlag(string _sectionName)
        {
            return Flags.GetFlag(_sectionName);
        }

        public void SetFlagTrue(TutorialSection _section)
        {
            Flags.SetFlagTrue(_section.GetSectionName());
        }

        private IPerUserFlagMgr Flags
        {
            get { return ServicesByType.GetService<IPerUserFlagMgr>(); }
        }
    }
}
