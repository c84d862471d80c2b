/*
 * Historical play counts: completed sessions per play mode, with dedicated properties for three
 * modes. It also gives how often one minigame or any minigame was played, including legacy and
 * current-version counts, and recent daily boost sessions as nested string sequences.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ZENLALIA 
{
	public interface IHistoricalMetricsProvider
	{
		int DailyBoostSessionsComplete { get; }
		int CustomWorkoutSessionsComplete { get; } 
		int QuickGameSessionsComplete { get; } 
		int GetSessionsCompleteInMode(PlaySessionMode _mode);
		int GetTimesPlayedMinigame(string _minigame);
		int GetTimesPlayedAnyMinigame();
		int GetTimesPlayedAnyMinigameLegacy();
		int GetTimesPlayedAnyMinigameInThisVersion();
		IEnumerable<IEnumerable<string>> MostRecentDailyBoostSessions{ get; }

	}
}
