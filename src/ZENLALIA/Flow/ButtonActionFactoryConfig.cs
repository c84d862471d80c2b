/*
 * Holds the session info provider and the restart, continue and exit callbacks behind read-only
 * getters. DefaultResultsButtonActionFactory gets it through SetButtonActionConfig and reads it
 * whenever it builds a button action.
 */
namespace ZENLALIA.Flow
{
    public class ButtonActionFactoryConfig
    {
        private IPlaySessionInfoProvider m_infoProvider;
        private System.Action m_restartCallback;
        private System.Action m_continueCallback;
        private System.Action m_exitCallback;

        /// <summary>
        /// Arguments are stored as given, with no null check, so a null callback only shows up
        /// later when a consumer wraps or runs it.
        /// </summary>
        public ButtonActionFactoryConfig(IPlaySessionInfoProvider _infoProvider, System.Action _restartCallback, System.Action _continueCallback, System.Action _exitCallback)
        {
            m_infoProvider = _infoProvider;
            m_restartCallback = _restartCallback;
            m_continueCallback = _continueCallback;
            m_exitCallback = _exitCallback;
        }

        public IPlaySessionInfoProvider InfoProvider
        {
            get {
                return m_infoProvider;
            }
        }

        public System.Action RestartCallback
        {
            get {
                return m_restartCallback;
            }
        }

        public System.Action ContinueCallback
        {
            get {
                return m_continueCallback;
            }
        }

        public System.Action ExitCallback
        {
            get {
                return m_exitCallback;
            }
        }
    }
}
