/*
 * Awards combo bonuses for partial correct answers given in quick succession. Each answer records
 * a real-time timestamp and restarts a single pending timeout of m_maxReactionInterval. When that
 * timeout fires, or when CalculateComboNow is called, CalculateCombo counts the consecutive
 * answers whose gaps stay within the interval. If the count matches a configured combo length, it
 * awards the points and time at the same index. The timestamps are cleared after every evaluation,
 * whether or not a bonus is awarded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


using ValleRia.Tick;

namespace ZENLALIA
{
    public class CustomComboCalculator
    {
        float m_maxReactionInterval;
        IList<int> m_customComboLengths;
        int[] m_customComboPoints;
        float[] m_customComboTime;
        IImmutableGameStats m_stats;
        Action<BonusParams> m_awardBonusCallback;
        TimeMode m_timeMode;
        IList<float> m_reactionComboIntervals;
        TickReceiver m_timeout;

        /// <summary>
        /// The lengths, points and time arrays are parallel by index. The lengths are copied into a
        /// list so IndexOf can be used on them.
        /// </summary>
        public CustomComboCalculator(float _maxReactionInterval, int[] _customComboLengths, int[] _customComboPoints, float[] _customComboTime, IImmutableGameStats _stats, TimeMode _timeMode, Action<BonusParams> _awardBonusCallback)
        {
            m_reactionComboIntervals = new List<float>();

            m_maxReactionInterval = _maxReactionInterval;
            m_customComboLengths = new List<int>(_customComboLengths);
            m_customComboPoints = _customComboPoints;
            m_customComboTime = _customComboTime;
            m_stats = _stats;
            m_timeMode = _timeMode;
            m_awardBonusCallback = _awardBonusCallback;
        }

        /// <summary>
        /// Cancels any pending evaluation and drops the callback, so no bonus is awarded
        /// afterwards.
        /// </summary>
        public void Destroy()
        {
            TickHelper.RemoveReceiver(m_timeout);
            m_awardBonusCallback = null;
        }

        public void Reset()
        {
            TickHelper.RemoveReceiver(m_timeout);
            m_reactionComboIntervals.Clear();
        }

        public void HandlePartialCorrectAnswer()
        {
            // Uses real time, so the time scale does not stretch the gaps between answers.
            m_reactionComboIntervals.Add(UnityEngine.Time.realtimeSinceStartup);

            RescheduleEvaluation();
        }

        public void CalculateComboNow()
        {
            CalculateCombo();
        }

        void RescheduleEvaluation()
        {
            // Removing the earlier timeout keeps only one evaluation pending, timed from the
            // latest answer.
            TickHelper.RemoveReceiver(m_timeout);
            m_timeout = TickHelper.SetTimeout(m_maxReactionInterval, EvaluateCombo);
        }

        void EvaluateCombo(float _dt)
        {
            CalculateCombo();
        }

        void CalculateCombo()
        {
            int possibleComboSize = m_reactionComboIntervals.Count;

            // Only the first ten timestamps are examined.
            if (possibleComboSize > 10)
            {
                possibleComboSize = 10;
            }
            int realComboSize = 0;
            for (int a = 0; a < possibleComboSize - 1; a++)
            {
                // Since the current time cancels out, diff is the gap between timestamps a and
                // a+1. With stamps 1.0, 1.5 and 3.0 and an interval of 1.0, the 0.5 gap counts and
                // the 1.5 gap breaks the loop, leaving realComboSize at 1.
                float prevTime = UnityEngine.Time.realtimeSinceStartup - m_reactionComboIntervals[a + 1];
                float currTime = UnityEngine.Time.realtimeSinceStartup - m_reactionComboIntervals[a];
                float diff = Mathf.Abs(prevTime - currTime);
                if (diff > m_maxReactionInterval)
                {
                    break;
                }

                realComboSize++;
            }

            m_reactionComboIntervals.Clear();

            // Adds one because realComboSize counts gaps, not answers; in the example above,
            // comboSize is 2.
            int comboSize = realComboSize + 1;

            int comboSizeIndex = m_customComboLengths.IndexOf(comboSize);
            if (comboSizeIndex > -1)
            {
                int comboPoints = 0;
                float bonusTime = 0.0f;
                comboPoints = m_customComboPoints[comboSizeIndex];
                // Insane rounds award points but no bonus time.
                bonusTime = m_stats.InsaneRound ? 0.0f : m_customComboTime[comboSizeIndex];
                // The bonus records the capped timestamp count, not comboSize.
                var bonusParams = new BonusParams(new ComboBonus(possibleComboSize, TimeSpan.FromSeconds(bonusTime), comboPoints), BonusType.Custom);
                BonusUtils.NormalizeBonus(bonusParams, m_timeMode);
                m_awardBonusCallback(bonusParams);
            }
        }
    }
}
