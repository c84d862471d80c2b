/*
 * Blocks the prompt once any app version has been recorded as rated, that is, when
 * GetRatedVersions returns a non-empty list.
 */
using System.Collections.Generic;

namespace ValleRia.RateApp
{
    public class RatedAnyVersionBlockRule : AbstractBlockRule
    {
        public RatedAnyVersionBlockRule(ICommonValueProvider _cacheHelper) : 
            base(_cacheHelper)
        {
        }

        public override bool ShouldBlock()
        {
            IList<string> list = ValueProvider.GetRatedVersions();
            return list.Count > 0;
        }
    }
}
