using ValleRia.Tick;

namespace ValleRia.Unity.Events
{
    public static class UnityEvents
    {
        /// <summary>
        /// Acquires common events for Unity environments.
        /// </summary>
        public static void Init ()
        {
            // Keeps an agent that is already set, so calling Init more than once does not replace
            // it.
            if (GlobalTick.Agent == null)
            {
                GlobalTick.Agent = new UnityTickAgent();
            }
        }
    }
}
