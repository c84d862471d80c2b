/*
 * Gives when the last daily boost was played and whether this is the first one ever.
 */
using System;

namespace ZENLALIA 
{
	public interface ILastDailyBoostDateProvider
	{
		DateTime LastDailyBoostPlayed { get; }
		bool IsFirstDailyBoostSessionEver { get; }
	}
}
