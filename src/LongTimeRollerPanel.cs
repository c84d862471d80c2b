using System.Collections.Generic;
using ValleRia;
using ValleRia.Unity.NGUI;
using UnityEngine;

/// <summary>
///     Use this component on UIPanel.
///     <br/>
///     This implementation of RollerPanel was created for time values with two numbers:
///     [HH:MM:SS]
/// </summary>
public class LongTimeRollerPanel : MonoBehaviour
{
    private UIPanel m_rollerPanel;
    private GameObject m_digitsContainer;
    private IList<RollerDigit> m_rollerDigits;

    private int m_currentSeconds;
    private int m_currentMinutes;

    /// <summary>
    ///     Call before using component.
    /// </summary>
    public void Initialize()
    {
        // References must exist before the digits are initialized; calling ShowTime before
        // Initialize leaves m_rollerDigits null.
        SetupReferences();

        foreach (var rolledDigit in m_rollerDigits)
            rolledDigit.Initialize();
    }

    private void SetupReferences()
    {
        m_rollerPanel = GetComponent<UIPanel>();
        m_digitsContainer = m_rollerPanel.transform.FindChild("digits-container").gameObject;

        // Ordered by local X so index i of the time string maps to the i-th digit from left to
        // right.
        m_rollerDigits = m_digitsContainer.transform.GetComponentsInChildrenOrderedByLocalX<RollerDigit>();
    }

    /// <summary>
    /// Show time value. For example: 2:30
    /// span cannot be negative for time shown will be 0:00.
    /// </summary>
    public void ShowTime(System.TimeSpan _time)
    {
        if (_time < System.TimeSpan.Zero)
        {
            // Negative spans are clamped so the display shows zero instead of a minus sign.
            _time = System.TimeSpan.Zero;
        }

        var timeText = TimeUtils.GetShortRemainingTime(_time);

        for (int i = 0; i < timeText.Length; i++)
        {
            // Characters beyond the available digits are dropped, so a longer string shows only
            // its leading part.
            if (i >= m_rollerDigits.Count)
                break;

            var letter = timeText[i];
            var c = letter.ToString();

            double value;
            if (char.IsDigit(letter))
            {
                value = System.Convert.ToDouble(c);
            }
            else
            {
                // Separators such as ':' are passed as their character code rather than as a digit
                // value.
                value = System.Convert.ToInt32(letter);
            }

            m_rollerDigits[i].Value = value;
        }
    }
}
