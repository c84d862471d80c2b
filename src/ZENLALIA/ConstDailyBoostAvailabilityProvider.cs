/*
 * Availability provider whose answer is fixed at construction.
 */
using System;
using ValleRia.Utils.Date;
using ValleRia.Application;
using Brimenex.Core;


namespace ZENLALIA
{
	public class ConstDailyBoostAvailabilityProvider : IDailyBoostAvailabilityProvider
    {
        private bool m_available;
        
        public ConstDailyBoostAvailabilityProvider(bool _available)
        {
            m_available = _available;
        }
        
        public bool IsDailyBoostAvailable
        {
			get
			{
			    return m_available;
			}
		}
		
		public TimeSpan TimeToNextDailyBoost
		{
			get
			{
			    if (IsDailyBoostAvailable)
			    {
			        return TimeSpan.Zero;
			    }
			    // TimeSpan.MaxValue stands for never: a denied boost has no reachable wait, while
			    // an allowed one reports zero.
			    return TimeSpan.MaxValue;
			}
		}
	}
}
