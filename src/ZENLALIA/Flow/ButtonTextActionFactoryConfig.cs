/*
 * Wraps one play-session info provider behind a read-only getter, for code that builds button text
 * actions.
 */
namespace ZENLALIA.Flow
{
    public class ButtonTextActionFactoryConfig
    {
        private IPlaySessionInfoProvider m_infoProvider;

        public ButtonTextActionFactoryConfig(IPlaySessionInfoProvider _infoProvider)
        {
            m_infoProvider = _infoProvider;
        }

        public IPlaySessionInfoProvider InfoProvider
        {
            get {
                return m_infoProvider;
            }
        }
    }
}
