using ValleRia.Utils.Date;
using Brimenex.Core;


namespace ZENLALIA
{
	public class LumBasedDailyBoostDateProvider : ILastDailyBoostDateProvider
    {
        public LumBasedDailyBoostDateProvider()
        {
        }
		
        /// <summary>
        /// The last play is stored as a UNIX timestamp metric. A missing metric reads as 0, the
        /// epoch, so today always counts as a later day.
        /// </summary>
        public System.DateTime LastDailyBoostPlayed
        {
			get
			{
				return DateUtils.dateFromUNIXTimestamp(Luminus.Instance.GameMetricsMgr.GetMetric<int>("daily_boost_last_played_date",0));
			}
		}
		
        public bool IsFirstDailyBoostSessionEver
        {
			get
			{
				// this metric will either exist or it won't. If it doesn't then we need to return true until that metric is pushed
				return !Luminus.Instance.GameMetricsMgr.HasMetric<int>("daily_boost_last_played_date");
			}
		}
    }
}
