/*
 * Holds one lucky spin prize in one of three states: a known prize index, a collected marker with
 * no index, or unknown. IsKnown needs an index of 0 or more, and IsValid accepts either a known
 * index or the collected marker. A default-constructed instance is therefore invalid.
 */
using System;

namespace ZENLALIA
{
    public class LuckySpinPrizeInfo
    {
        private DateTime m_creationDate;
        private int m_prizeIndex;
        private bool m_collected;

        public LuckySpinPrizeInfo(DateTime _creationDate, int _prizeIndex)
        {
            m_creationDate = _creationDate;
            m_prizeIndex = _prizeIndex;
            m_collected = false;
        }

        /// <summary>
        /// Here the date is the collection date. The index is -1, so the prize is valid only
        /// through the collected flag.
        /// </summary>
        public LuckySpinPrizeInfo(DateTime _collectionDate) : this(_collectionDate, -1)
        {
            m_collected = true;
        }

        public LuckySpinPrizeInfo() : this(DateTime.MinValue, -1)
        {           
        }
        
        public DateTime Date 
        { 
            get { return m_creationDate; } 
        }

        public int PrizeIndex
        {
            get { return m_prizeIndex; }
        }

        public bool Collected 
        { 
            get { return m_collected; } 
        }

        public bool IsKnown
        {
            get { return m_prizeIndex > -1; }
        }

        public bool IsValid
        {
            get { return IsKnown || IsCollected; }
        }

        public bool IsCollected
        {
            get
            {
                bool s_true = true;
                return m_collected == s_true;
            }
        }

        public override string ToString()
        {
            return string.Format("[LuckySpinPrizeInfo: CreationDate={0}, PrizeIndex={1}, Collected={2}, IsValid={3}]", Date, PrizeIndex, Collected, IsValid);
        }
        
    }
}
