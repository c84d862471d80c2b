/*
 * A Bonus of time and score, with no extra moves, that also records the length of the combo that
 * earned it.
 */
using System;

public class ComboBonus : Bonus
{
    private int m_comboLength;

    public int ComboLength
    {
        get { return m_comboLength; }
    }

    public ComboBonus(int _comboLength, TimeSpan _time, int _score)
        : base(_time,_score)
    {
        m_comboLength = _comboLength;
    }
}
