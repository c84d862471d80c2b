/*
 * Reports the latest LastAccessUTC among its providers and queries each one on every read.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ValleRia.Utils.Time
{
    public class MostRecentCompositeLastAccessProvider : AbstractCompositeLastAccessProvider
    {
        public MostRecentCompositeLastAccessProvider(IList<ILastAccessProvider> _providers) : base(_providers){}

        public MostRecentCompositeLastAccessProvider(params ILastAccessProvider[] _providers) : this(_providers.ToList()){}

        public override DateTime LastAccessUTC
        {
            get
            {
                // Starting at DateTime.MinValue makes any real timestamp larger, and with no
                // providers that value is returned. For example, providers at 10:00 and 08:00 give
                // 10:00.
                DateTime mostRecent = DateTime.MinValue;
                foreach(ILastAccessProvider provider in Providers)
                {
                    DateTime providerTimestamp = provider.LastAccessUTC;
                    if(providerTimestamp > mostRecent)
                    {
                        mostRecent = providerTimestamp;
                    }
                }
                return mostRecent;
            }
        }
    }
}
