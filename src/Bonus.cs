/*
 * Holds a reward made of extra time, extra score and extra moves, and any part a constructor does
 * not take is set to zero. The shorter constructors chain down to the three-argument one, and
 * ToString prints all three parts.
 */
using System;

public class Bonus
{
    private TimeSpan m_timeBonus;
    public TimeSpan TimeBonus
    {
        get { return m_timeBonus; }
        set { m_timeBonus = value; }
    }

    private int m_scoreBonus;
    public int ScoreBonus
    {
        get { return m_scoreBonus; }
        set { m_scoreBonus = value; }
    }

    private int m_movesBonus;
    public int MovesBonus
    {
        get { return m_movesBonus; }
        set { m_movesBonus = value; }
    }

    public Bonus(TimeSpan _time, int _score, int _moves)
    {
        m_timeBonus = _time;
        m_scoreBonus = _score;
        m_movesBonus = _moves;
    }

    public Bonus(TimeSpan _time, int _score)
        : this(_time, _score, 0)
    {
    }

    public Bonus(int _score)
        : this(TimeSpan.Zero, _score)
    {
    }

    public Bonus(TimeSpan _time)
        : this(_time, 0)
    {
    }

    /// <summary>
    /// This named factory builds a reward with only extra moves, because a constructor taking a
    /// single int already means score.
    /// </summary>
    public static Bonus WithMoves(int _moves)
    {
        return new Bonus(TimeSpan.Zero, 0, _moves);
    }

    public override string ToString()
    {
        return string.Format("[Bonus: TimeBonus={0} ScoreBonus={1} ExtraMoves={2}]", TimeBonus.ToString(), ScoreBonus.ToString(), MovesBonus.ToString());
    }
}
