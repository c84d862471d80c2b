/*
 * Reads Lucky Spin data kept as string metrics in GameMetricsMgr and parses it through
 * LuckySpinParsers into wheel, prize and grand-prize objects. Every getter re-reads storage, so
 * results reflect the latest stored values. It also derives the spin cooldown from the collected
 * prize's date plus a configurable interval, and it builds the wheel display model.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Brimenex.Core;
using Brimenex.Resources;
using ValleRia.Utils.Date;
using ValleRia.Utils;
using ValleRia.Core;

namespace ZENLALIA
{
    public static class LuckySpinUtils
    { 
        /// <summary>
        /// Looks up the prize's resource on the wheel by PrizeIndex, which must lie within the
        /// wheel's Resources list.
        /// </summary>
        public static ResourceSnip GetPrize( LuckySpinWheelInfo _wheel, LuckySpinPrizeInfo _prize )
        {
            int prizeIdx = _prize.PrizeIndex;
            return _wheel.Resources[prizeIdx];
        }

        public static string GetSerializedWheel()
        {
            // An empty string is passed as the default for when the metric is absent.
            return Luminus.Instance.GameMetricsMgr.GetMetric<string>( "lucky_spin_wheel", string.Empty );
        }

        public static string GetSerializedPrize()
        {
            return Luminus.Instance.GameMetricsMgr.GetMetric<string>( "lucky_spin_prize", string.Empty );
        }

        public static string GetSerializedGrandPrize()
        {
            return Luminus.Instance.GameMetricsMgr.GetMetric<string>( "lucky_spin_grand_prize", string.Empty );
        }

        public static LuckySpinWheelInfo GetWheel()
        {
            return LuckySpinParsers.ParseWheelString( GetSerializedWheel() );
        }

        public static LuckySpinPrizeInfo GetPrize()
        {
            return LuckySpinParsers.ParsePrizeString( GetSerializedPrize() );
        }

        public static int TotalPrizesCollected
        {
            get
            {
                return Luminus.Instance.GameMetricsMgr.GetMetric<int>("lucky_spin_total_collected", 0);
            }
        }

        public static LuckySpinGrandPrizeInfo GetGrandPrize()
        {
            return LuckySpinParsers.ParseGrandPrizeString( GetSerializedGrandPrize() );
        }

        /// <summary>
        /// Reads the interval in minutes from a runtime variable, with 33 as the default. Parsing
        /// uses the invariant culture, so "12.5" gives 12 minutes 30 seconds on any device locale.
        /// A value that fails to convert falls back to 33 minutes.
        /// </summary>
        public static TimeSpan GetSpinInterval()
        {
            var defaultTime = 33.0;

            string spinInterval = Luminus.Instance.GetRuntimeEnvironmentVar("lucky_spin_interval_minutes", defaultTime.ToString());
            try
            {
                return TimeSpan.FromMinutes( Convert.ToDouble( spinInterval, CultureInfo.InvariantCulture ));
            }
            catch( Exception )
            {
                return TimeSpan.FromMinutes( defaultTime );
            }
        }

        /// <summary>
        /// Example: a prize collected at 10:00 with the 33-minute default expires at 10:33. A prize
        /// that is not collected uses DateTime.MinValue as its expiry. DateUtils turns the expiry,
        /// the reference time and a five-minute span into the remaining time.
        /// </summary>
        public static TimeSpan TimeToNextSpin( DateTime _timeZero )
        {
            LuckySpinPrizeInfo prize = GetPrize();
            DateTime expirationDate = prize.Collected ? prize.Date + GetSpinInterval() : DateTime.MinValue;
            return DateUtils.TimeToExpiration( expirationDate, SW.LastAccessProvider, _timeZero, TimeSpan.FromMinutes( 5 ) );
        }

        /// <summary>
        /// Returns a new list in resource order; an empty wheel gives an empty list.
        /// </summary>
        public static IList<Pair<ResourceSnip, LuckySpinTierType>> GetWheelModel(LuckySpinWheelInfo _wheel)
        {
            List<Pair<ResourceSnip, LuckySpinTierType>> pairs = new List<Pair<ResourceSnip, LuckySpinTierType>>();
            for( int i = 0; i < _wheel.Resources.Count; ++i )
            {
                ResourceSnip snip = _wheel.Resources[i];
                // Only the first slot is the mystery tier; every other slot is a normal tier.
                LuckySpinTierType tier = i < 1 ? LuckySpinTierType.Mystery : LuckySpinTierType.Normal;
                Pair<ResourceSnip, LuckySpinTierType> pair = new Pair<ResourceSnip, LuckySpinTierType>(snip, tier);
                pairs.Add( pair );
            }

            return pairs;
        }
    }
}
