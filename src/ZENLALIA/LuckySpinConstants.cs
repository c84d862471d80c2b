/*
 * Defines the lucky spin states and tier types, plus constants for metric and variable keys, day
 * counts and slot layout.
 */
namespace ZENLALIA
{
    public enum LuckySpinState
    {
        Initial,
        WheelKnown,
        SpinProcessStarted,
        StartedWatchingAd,
        PrizeKnown,
        Spinning,
        PrizeCollected
    }

    public enum LuckySpinTierType
    {
        Normal,
        Mystery
    }

    public static class LuckySpinConsts
    {
        public const string kWheelMetric = "lucky_spin_wheel";
        public const string kPrizeMetric = "lucky_spin_prize";
        public const string kGrandPrizeMetric = "lucky_spin_grand_prize";
        public const string kIntervalEnvVar = "lucky_spin_interval_minutes";
        public const string kPrizesCollected = "lucky_spin_total_collected";
        public const int GRAND_PRIZE_DAYS = 14;
        public const int TOTAL_MYSTERY_SLOTS = 1;
        public const int TOTAL_SLOTS = 9;

        /// <summary>
        /// With 9 slots, 1 of them a mystery slot, the widths add up to 1 × 24 + 8 × 42 = 360.
        /// Changing a width or a slot count changes that total.
        /// </summary>
        public const double MYSTERY_SLOT_WIDTH = 24.0;
        public const double NORMAL_SLOT_WIDTH = 42.0;
    }
}
