using System.Collections.Generic;

namespace ValleRia.Network.Connectivity
{
    /// <summary>
    /// <para>Creates a new <code>Detector</code> that checks if both given detectors say that the network
    /// is reachable.</para>
    /// </summary>	    
    public class CombinedANDDetector : CompositeDetector
    {
        /// <summary>
        /// <para>Constructor.</para>
        /// </summary>
        /// <param name="_detectors">
        /// <para>The given detectors.</para>
        /// </param>
        public CombinedANDDetector(IEnumerable<IConnectivityDetector> _detectors = null)
            : base(-1, _detectors)
        {
        }
    }
}
