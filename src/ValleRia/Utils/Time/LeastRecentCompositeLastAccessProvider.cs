/*
 * Reports the earliest LastAccessUTC among its providers and queries each one on every read.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ValleRia.Utils.Time
{
    public class LeastRecentCompositeLastAccessProvider : AbstractCompositeLastAccessProvider
    {
        public LeastRecentCompositeLastAccessProvider(IList<ILastAccessProvider> _providers) : base(_providers){}

        public LeastRecentCompositeLastAccessProvider(params ILastAccessProvider[] _providers) : this(_providers.ToList()){}

        public override DateTime LastAccessUTC
        {
            get
            {
                // Starting at DateTime.MaxValue makes any real timestamp smaller, and with no
                // providers that value is returned. For example, providers at 10:00 and 08:00 give
                // 08:00.
                DateTime leastRecent = DateTime.MaxValue;
                foreach(ILastAccessProvider provider in Providers)
                {
                    DateTime providerTimestamp = provider.LastAccessUTC;
                    if(providerTimestamp < leastRecent)
                    {
                        leastRecent = providerTimestamp;
                    }
                }
                return leastRecent;
            }
        }
    }
}
