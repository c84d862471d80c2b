/*
 * Carries one boolean under "SetLight". Listeners read it through Enable, which is fixed at
 * construction.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
    public class SetLight : Event
    {
        public const string EVENT_ID = "SetLight";

        private bool m_enable;

        public SetLight(bool _enable)
            : base ("SetLight")
        {
            m_enable = _enable;
        }

        public bool Enable { get { return m_enable; } }
    }
}
