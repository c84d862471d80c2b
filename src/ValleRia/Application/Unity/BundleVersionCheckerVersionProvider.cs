/*
 * Supplies the bundle version for IVersionProvider by creating a new TrackedBundleVersion on each
 * GetBundleVersion call and returning its current version string.
 */
using UnityEngine;

namespace ValleRia.Application.Unity
{
    public class BundleVersionCheckerVersionProvider : IVersionProvider
    {
        
        public BundleVersionCheckerVersionProvider()
        {

        }

        public string GetBundleVersion()
        {
            var version = new TrackedBundleVersion();
            return version.current.version;
        }
    }
}
