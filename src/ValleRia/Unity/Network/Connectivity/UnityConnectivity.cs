/*
 * Exposes Unity's current internet reachability and runs one-time connectivity setup. Init does
 * its work only on the first call. It first installs a UnityTickAgent as GlobalTick.Agent, unless
 * an agent is already set, and then creates the connectivity status observer.
 */
using ValleRia.Network.Connectivity;
using ValleRia.Tick;
using UnityEngine;

namespace ValleRia.Unity.Network.Connectivity
{
    public static class UnityConnectivity
    {
        #region Private Fields

        private static bool s_initialized = false;

        #endregion
        #region Public Properties

        public static NetworkReachability DeviceReachability
        {
            get { return UnityEngine.Application.internetReachability; }
        }

        #endregion
        #region Public Methods

        public static void Init()
        {
            if (!s_initialized)
            {
                // The flag is set before the setup runs, so any later call does nothing, even if
                // this setup throws.
                s_initialized = true;

                if(GlobalTick.Agent == null)
                {
                    GlobalTick.Agent = new UnityTickAgent();
                }
                ConnectivityInitializer.CreateStatusObserver();
            }
        }
        #endregion
    }
}
