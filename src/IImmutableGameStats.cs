/*
 * Exposes one minigame session's stats as get-only properties, so code such as LevelParams, which
 * reads InsaneRound, can check them without being able to change them.
 */
using System.Collections.Generic;
using ZENLALIA;

/// <summary>
/// Read-only view of one minigame session's stats (GameStats).
/// </summary>
public interface IImmutableGameStats
{
	string GameID { get; }
	int Level { get; }
	int Score { get; }
	int CorrectAnswers { get; }
	int WrongAnswers { get; }
	int TotalAnswers { get; }
	OutcomeHistory.Result LastAnswer { get; }
	bool Flawless { get; }
	bool InsaneRound { get; }
	int InsaneRoundsReached { get; }
	float StarProgress { get; }
	int StarsComplete { get; }
	bool HasCompletedAllStars { get; }
	int CurrentStreak { get; }
	int LongestPositiveStreak { get; }
	float LastReactionFactor { get; }
}
