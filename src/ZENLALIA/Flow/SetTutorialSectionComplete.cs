/*
 * An action that, when run, fetches the tutorial manager from the application's service registry,
 * sets the given section's flag to true, and then finishes at once.
 */
using ValleRia.Actions;

namespace ZENLALIA.Flow
{
    /// <summary>
    /// Sets a tutorial section to be complete.
    /// </summary>
    public class SetTutorialSectionComplete : AbstractAction
    {
        private TutorialSection m_section;

        public SetTutorialSectionComplete(TutorialSection _section)
        {
            m_section = _section;
        }

        protected override void ExecuteNow()
        {
            // The flag is set before Finish, so it is already recorded when the action reports
            // completion.
            Update();
            Finish();
        }

        private void Update()
        {
            GetMgr().SetFlagTrue(m_section);
        }

        private ITutorialMgr GetMgr()
        {
            return ValleRia.Application.ServicesByType.GetService<ITutorialMgr>();
        }
    }
}
