/*
 * Block rule for the rate-app flow: ShouldBlock returns true when the running bundle version is
 * already in the rated-version list read through the base class's ValueProvider.
 */
using ValleRia.Application;
using System.Collections.Generic;

namespace ValleRia.RateApp
{
    public class RatedVersionBlockRule : AbstractBlockRule
    {
        private IVersionProvider m_versionProvider;

        public RatedVersionBlockRule(StorageBasedValueMgr _cacheHelper, IVersionProvider _versionProvider) : base(_cacheHelper)
        {
            m_versionProvider = _versionProvider;
        }

        public override bool ShouldBlock()
        {
            IList<string> versions = ValueProvider.GetRatedVersions();
            // The match is an exact string comparison on the bundle version.
            return versions.Contains(m_versionProvider.GetBundleVersion());
        }

        protected IVersionProvider VersionProvider
        {
            get
            {
                return m_versionProvider;
            }
        }
    }
}
