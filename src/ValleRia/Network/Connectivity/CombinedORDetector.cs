using System.Linq;
using System.Collections.Generic;

namespace ValleRia.Network.Connectivity
{
    /// <summary>
    /// <para>Creates a new <code>Detector</code> that checks if either of the given detectors say that the network
    /// is reachable.</para>
    /// </summary>	    
    public class CombinedORDetector : CompositeDetector
    {
        /// <summary>
        /// <para>Constructor.</para>
        /// </summary>
        /// <param name="_detectors">
        /// <para>The given detectors.</para>
        /// </param>
        public CombinedORDetector(IEnumerable<IConnectivityDetector> _detectors = null)
            : base(1, _detectors)
        {
        }

        /// <summary>
        /// <para>Constructor.</para>
        /// </summary>
        /// <param name="_detectors">
        /// <para>The given detectors.</para>
        /// </param>
        public CombinedORDetector(params IConnectivityDetector[] _detectors) : this(_detectors.AsEnumerable())
        {
        }
    }
}
