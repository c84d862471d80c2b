/*
 * Blocks the rate prompt when the app's current bundle version is already in the stored list of
 * rated versions, which is read through the value provider kept by the base rule.
 */
using System;
using ValleRia.Application;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.RateApp {
  public class RatedCurrentVersionBlockRule : AbstractBlockRule  {
    
    private IVersionProvider m_versionProvider;
    public RatedCurrentVersionBlockRule(ICommonValueProvider _cacheHelper,
                                        IVersionProvider _versionProvider)
    : base (_cacheHelper) {
      m_versionProvider = _versionProvider;
    }

    public override bool ShouldBlock() {
      IList<string> ratedVersions = ValueProvider.GetRatedVersions();
      // Plain string match: if "1.2" was rated, version "1.2" is blocked but "1.2.1" is not.
      return ratedVersions.Contains(m_versionProvider.GetBundleVersion());
    }

    protected IVersionProvider VersionProvider {
      get {
        return m_versionProvider;
      }
    }
  }
}
