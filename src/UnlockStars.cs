/*
 * Tracks a player's star progress over a run of won and lost levels. StarState walks an ordered
 * list of StarBonusConfig milestones, each giving the net wins needed for the next star; a win
 * adds to a running balance and may complete a milestone, and a loss subtracts from it. A second,
 * capped balance feeds StarProgressInternal, which spreads a separate star count evenly over a
 * fixed total of wins.
 */
using System;
using System.Collections.Generic;

public class StarBonusConfig
{
    private int m_levelIndex;
    private BonusParams m_bonus;

    public StarBonusConfig(int _starIndex, BonusParams _bonus)
    {
        m_levelIndex = _starIndex;
        m_bonus = _bonus;
    }
    
    public int CorrectLevelIndex
    {
        get { return m_levelIndex; }
    }

    public BonusParams Bonus
    {
        get { return m_bonus; }
    }

    override public string ToString()
    {
        return string.Format("[StarBonusConfig: CorrectLevelIndex={0}, Bonus={1}]", CorrectLevelIndex, Bonus);
    }
}

public class StarState
{
    private readonly int m_maxStars;
    private readonly int m_maxStarsInternal;

    private IList<StarBonusConfig> m_starMilestones;
    private int m_totalCorrectLevelsInternal;
    private int m_completedMilestones;
    private int m_balanceToNextMilestone;
    private int m_balanceInternal;

    public StarState(IList<StarBonusConfig> _milestones, int _maxStarsInternal, int _totalCorrectLevelsInternal)
    {
        m_starMilestones = _milestones;
        m_maxStars = m_starMilestones.Count;
        m_maxStarsInternal = _maxStarsInternal;
        m_totalCorrectLevelsInternal = _totalCorrectLevelsInternal;
        Reset();
    }

    /// <summary>
    /// Both balances rise, but the internal one stops at m_totalCorrectLevelsInternal. With
    /// milestones needing 3 and then 5 wins, three wins complete the first star and restart the
    /// count at zero.
    /// </summary>
    public void HandleLevelWon()
    {
        ++m_balanceToNextMilestone;
        if (m_balanceInternal < m_totalCorrectLevelsInternal)
        {
            ++m_balanceInternal;
        }
        CheckMilestoneReached();
    }

    /// <summary>
    /// Losses are not clamped, so either balance can drop below zero and pull progress under the
    /// completed star count.
    /// </summary>
    public void HandleLevelLost()
    {
        --m_balanceToNextMilestone;
        --m_balanceInternal;
    }

    public void Reset()
    {
        m_completedMilestones = 0;
        m_balanceToNextMilestone = 0;
        m_balanceInternal = 0;
    }

    private void CheckMilestoneReached()
    {
        if (m_balanceToNextMilestone >= NextMilestoneValue)
        {
            ++m_completedMilestones;
            m_balanceToNextMilestone = 0;
        }
    }

    private int NextMilestoneValue
    {
        // Once every milestone is done the target becomes int.MaxValue, so further wins add almost
        // nothing to progress.
        get { return m_completedMilestones < m_maxStars ? m_starMilestones[m_completedMilestones].CorrectLevelIndex : int.MaxValue; }
    }

    private float NextMilestoneCompletion
    {
        get { return m_balanceToNextMilestone / (float)NextMilestoneValue; }
    }
    
    public int MaxStars
    {
        get { return m_maxStars; }
    }
    
    public float StarProgress
    {
        // In the 3-then-5 example, two more wins give 1 + 2/5 = 1.4. A negative sum is raised to
        // 0.
        get { return Math.Max(m_completedMilestones + NextMilestoneCompletion, 0); }
    }

    public int StarsComplete
    {
        get { return m_completedMilestones; }
    }

    public float StarProgressInternal
    {
        get {
            float starCompletion = m_maxStarsInternal * m_balanceInternal / (float)m_totalCorrectLevelsInternal;
            return starCompletion > StarProgress ? starCompletion : StarProgress;
        }
    }

    public float StarProgressOrBestCompleteStars
    {
        // returns the higher of star progress or complete progress measured in stars.
        get { return StarProgress > m_completedMilestones ? StarProgress : m_completedMilestones; }
    }
}
