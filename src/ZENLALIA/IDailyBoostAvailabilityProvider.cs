/*
 * Reports whether a daily boost is available and the wait until the next one, plus the policies
 * that decide availability.
 */
using System;

namespace ZENLALIA 
{
	public interface IDailyBoostAvailabilityProvider
	{
		bool IsDailyBoostAvailable { get; }
		TimeSpan TimeToNextDailyBoost { get; }
	}

	public enum DailyBoostAvailabilityProviderPolicy
	{
		OncePerDayByLuminus,
		AlwaysAllow,
		AlwaysDeny
	}
}
