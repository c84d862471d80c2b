/*
 * Decides whether the daily boost is open by comparing the day of the last played boost with the
 * current day, and how long until the next one opens; a static factory picks this provider or a
 * fixed-answer one by policy.
 */
using System;
using ValleRia.Utils.Date;
using ValleRia.Application;
using Brimenex.Core;


namespace ZENLALIA
{
	public class DailyBoostAvailabilityProvider : IDailyBoostAvailabilityProvider
    {
        private ILastDailyBoostDateProvider m_dateProvider;
        
        public DailyBoostAvailabilityProvider(ILastDailyBoostDateProvider _dateProvider)
        {
            m_dateProvider = _dateProvider;
        }

        public bool IsDailyBoostAvailable
        {
			get
			{
				DateTime lastTime = m_dateProvider.LastDailyBoostPlayed;
				DateTime now = DateTime.Now;
                
                // Comparing day starts rather than raw times means a boost played late one day
                // counts as available as soon as the next day starts, not after 24 hours.
                return DateUtils.GetStartOfDayTimestamp(lastTime) < DateUtils.GetStartOfDayTimestamp(now);
			}
		}
		
		public TimeSpan TimeToNextDailyBoost
		{
			get
			{
			    DateTime lastTime = m_dateProvider.LastDailyBoostPlayed;
			    DateTime lastTimeAtMidnight = DateUtils.GetStartOfDay(lastTime);
			    
			    DateTime oneDayAfterLastTime = lastTimeAtMidnight.AddDays(1);
			    
			    // Measured to the day start after the last play; once that moment has passed, for
			    // example when the last play was two days ago, the result is negative.
			    return oneDayAfterLastTime - DateTime.Now;
			}
		}
    }
    
    public static class DailyBoostAvailabilityProviderFactory
    {
        
        public static IDailyBoostAvailabilityProvider Create(DailyBoostAvailabilityProviderPolicy _policy)
        {
            switch (_policy)
			{
			case DailyBoostAvailabilityProviderPolicy.OncePerDayByLuminus:
            	return new DailyBoostAvailabilityProvider(ServicesByType.GetService<ILastDailyBoostDateProvider>());
			case DailyBoostAvailabilityProviderPolicy.AlwaysAllow:
            	return new ConstDailyBoostAvailabilityProvider(true);
			case DailyBoostAvailabilityProviderPolicy.AlwaysDeny:
            	return new ConstDailyBoostAvailabilityProvider(false);
			}
			// Reached only for a policy value not handled above; callers get null.
			return null;
        }
    }
}
