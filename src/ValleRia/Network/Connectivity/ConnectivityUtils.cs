namespace ValleRia.Network.Connectivity
{
    /// <summary>
    /// <para>Utility class that offers generic useful helpers.</para>
    /// </summary>		
    public static class ConnectivityUtils
    {
        /// <summary>
        /// <para>Returns the originate <code>ConnectionStatus</code> by the given <code>bool</code>.</para>
        /// </summary>
        /// <param name="_active">
        ///     <para>Indicates that the connection is available.</para>
        /// </param>
        public static ConnectionStatus GetStatusByActive(bool _active)
        {
            return _active ? ConnectionStatus.Online : ConnectionStatus.Offline;
        }

        /// <summary>
        /// Checks if the current status is stable.
        /// </summary>
        /// <returns>
        /// Returns true, when the status is stable false otherwise.
        /// </returns>
        public static bool IsStatusStable(ConnectionStatus _status)
        {
            // Any other status is treated as a transitional, unstable state.
            return _status == ConnectionStatus.Online || _status == ConnectionStatus.Offline;
        }
        
    }
}
