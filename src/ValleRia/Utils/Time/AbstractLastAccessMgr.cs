using System;

namespace ValleRia.Utils.Time
{
    /// <summary>
    /// Abstract class to define basic behaviour of any ILastAccessMgr operating on a text file (because of string conversion)
    /// </summary>
    public abstract class AbstractLastAccessMgr : IStorageBasedLastAccessMgr
    {
        //fields
        private LastAccessUpdatePolicy m_policy;

        //class construction
        public AbstractLastAccessMgr(LastAccessUpdatePolicy _policy)
        {
            m_policy = _policy;
        }

        //ILastAccessProvider Implementation

        public abstract DateTime LastAccessUTC
        {
            get;
        }

        //ILastAccessMgr Implementation

        public void UpdateLastAccessUTC()
        {
            // The new value is computed once for the check; DoUpdateValue obtains its own value.
            if(ShouldUpdateValue(GetNewValue()))
            {
                DoUpdateValue();
            }
        }

        protected abstract void DoUpdateValue();

        protected abstract DateTime GetNewValue();

        private bool ShouldUpdateValue(DateTime _newTime)
        {
            switch(m_policy)
            {
                case LastAccessUpdatePolicy.AlwaysUpdate: return true;
                case LastAccessUpdatePolicy.IfMoreRecent: return _newTime > LastAccessUTC;
                case LastAccessUpdatePolicy.IfLessRecent: return _newTime < LastAccessUTC;
                // Thrown for any policy value outside the three handled ones.
                default: throw new ArgumentOutOfRangeException();
            }
        }
    } // class AbstractLastAccessMgr
} // namespace ValleRia.Utils.Time
