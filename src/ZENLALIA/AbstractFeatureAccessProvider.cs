/*
 * Maps each GameFeature value to a per-feature boolean property and back, so callers can ask
 * either by enum value or by property. IsFeatureAccessible dispatches on the enum to the matching
 * property. Each virtual property, by default, calls IsFeatureAccessible with its own value. The
 * two defaults therefore call each other, so a concrete subclass must override every property, as
 * BasicFeatureAccessProvider does, for a query to finish.
 */
using System;

namespace ZENLALIA
{
    public abstract class AbstractFeatureAccessProvider : IFeatureAccessProvider
    {
        protected AbstractFeatureAccessProvider()
        {
        }

        public bool IsFeatureAccessible(GameFeature _feature)
        {
            // Each enum member has exactly one case. A GameFeature value without a case, or an
            // out-of-range integer cast to the enum, reaches the default and throws.
            switch (_feature)
            {
                case GameFeature.FreeEnergy:
                    return IsFreeEnergyAvailable;
                case GameFeature.QuickGame:
                    return IsQuickGameAccessible;
                case GameFeature.DailyBoost:
                    return IsDailyBoostAccessible;
                case GameFeature.CustomWorkout:
                    return IsCustomWorkoutAccessible;
                case GameFeature.TimedMode:
                    return IsTimedModeAccessible;
                case GameFeature.RelaxedMode:
                    return IsRelaxedModeAccessible;
                case GameFeature.InsaneMode:
                    return IsInsaneModeAccessible;
                case GameFeature.PremiumContent:
                    return IsPremiumContentAccessible;
                case GameFeature.Stats:
                    return IsStatsAccessible;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// This default getter leads back here through IsFeatureAccessible, which is not virtual,
        /// so the property must be overridden before it can give an answer.
        /// </summary>
        public virtual bool IsFreeEnergyAvailable
        {
            get { return IsFeatureAccessible(GameFeature.FreeEnergy); }
        }

        public virtual bool IsQuickGameAccessible
        {
            get { return IsFeatureAccessible(GameFeature.QuickGame); }
        }

        public virtual bool IsDailyBoostAccessible
        {
            get { return IsFeatureAccessible(GameFeature.DailyBoost); }
        }

        public virtual bool IsCustomWorkoutAccessible
        {
            get { return IsFeatureAccessible(GameFeature.CustomWorkout); }
        }

        public virtual bool IsTimedModeAccessible
        {
            get { return IsFeatureAccessible(GameFeature.TimedMode); }
        }

        public virtual bool IsRelaxedModeAccessible
        {
            get { return IsFeatureAccessible(GameFeature.RelaxedMode); }
        }

        public virtual bool IsInsaneModeAccessible
        {
            get { return IsFeatureAccessible(GameFeature.InsaneMode); }
        }

        public virtual bool IsPremiumContentAccessible
        {
            get { return IsFeatureAccessible(GameFeature.PremiumContent); }
        }

        public virtual bool IsStatsAccessible
        {
            get { return IsFeatureAccessible(GameFeature.Stats); }
        }
    }
}
