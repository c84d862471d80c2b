/*
 * Immutable record of a grand prize: the resource and amount, the cycle index, and the date parsed
 * along with them.
 */
using System;
using Brimenex.Resources;

namespace ZENLALIA
{
    public class LuckySpinGrandPrizeInfo
    {
        private ResourceSnip m_snip;
        private int m_cycleIndex;
        private DateTime m_lastDay;

        public LuckySpinGrandPrizeInfo(ResourceSnip _snip, int _cycleIndex, DateTime _lastDay)
        {
            m_snip = _snip;
            m_cycleIndex = _cycleIndex;
            m_lastDay = _lastDay;
        }

        /// <summary>
        /// The default marks the record invalid with cycle index -1, no resource and
        /// DateTime.MinValue as the date.
        /// </summary>
        public LuckySpinGrandPrizeInfo() : this(null, -1, DateTime.MinValue)
        {
        }
        
        public ResourceSnip Resource
        {
            get { return m_snip; }
        }

        public int DayIndex
        {
            get { return m_cycleIndex; }
        }

        public DateTime LastPrizeDate
        {
            get { return m_lastDay; }
        }

        /// <summary>
        /// Validity depends only on the cycle index. Index 0 with a null resource, which the parser
        /// returns for an empty string, still counts as valid.
        /// </summary>
        public bool IsValid
        {
            get { return m_cycleIndex > -1; }
        }

        public override string ToString()
        {
            return string.Format("[LuckySpinGrandPrizeInfo: Resource={0}, DayIndex={1}, LastPrizeDate={2}, IsValid={3}]", Resource, DayIndex, LastPrizeDate, IsValid);
        }
        
    }
}
