using UnityEngine;

/// <summary>
/// Inputs to the score calculation, grouped so a game can tune its own curve.
/// </summary>
public class ScoreCalcParams
{
    public float levelDifficulty;
    public float perfectSpeedFactor;    // e.g. 0.5f means perfect speed for avgReactionTime is 1/2 of idealAvgReactionTime
    public float speedMultiplier;       // e.g. 4f means for every 0.2 s slower you drop an entire multiplier level, speedMultiplier defines the 
                                        // multiplier levels, there are 9 levels, where 1 = total mastery
                                        // 9 = at least one 5 sec timeout occurred on average per round
    public float minScore;              // Usually 0.1f.  The case where just barely one got the last one right after timeout.
    public float avgPenaltyReactionFactor;
}
