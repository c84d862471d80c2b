/*
 * Read-only tuning values for one minigame: the ending-time warnings, the starting duration, speed
 * and penalty factors for scoring, star and flawless reward parameters, and the streak bonus cap.
 * Most of these values are properties. The insane round time bonus factors are the exception: they
 * are methods that take a game ID and return one value for the first insane round and another for
 * later rounds. InsaneRoundTimeBonusDecay is a separate property that sits beside these two
 * factors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace ZENLALIA 
{
	public interface IGameCoreVarProvider
	{
		string Minigame { get; }
		int MaxProgress /*total length*/ { get; }
		TimeSpan EndingTimeWarningCritical { get; }
		TimeSpan EndingTimeWarningSoft { get; }
		int MaxInterrupts{ get; }
		string Theme { get; }
		TimeSpan StartingDuration { get; }
		int BacktrackAfterFails { get; }
		float PerfectSpeedFactor { get; }
		float SpeedMultiplier { get; }
		float MinimumScore { get; }
		float PenaltyReactionFactor { get; }
		int MinStarsForFlawless { get; }
		IList<StarBonusConfig> StarBonuses { get; }
		int MaxStarsInternal { get; }
		int TotalStars { get; }
		int TotalCorrectAnswersInternal { get; }
		int TotalCorrectAnswersForLastStar { get; }
		int MaxInsaneRoundsInUntimedMode { get; }
		float MinigameFlawlessPercent { get; }
		float AverageFlawlessPercent { get; }
		float BaseFlawlessRewardPercent { get; }
		float FlawlessExponent { get; }
		IList<float> FlawlessBasePerStar { get; }
		int MaxStreakBonusScore { get; }
		float GetFirstInsaneRoundTimeBonusFactor(string _gameID);
		float GetSubsequentInsaneRoundTimeBonusFactor(string _gameID);
		float InsaneRoundTimeBonusDecay { get; }
	}
}
