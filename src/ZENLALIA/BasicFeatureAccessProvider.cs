/*
 * Collapses all per-feature properties into one abstract GetFeatureAccessibility, so a subclass
 * answers every feature in a single method. IsFeatureAccessible dispatches to a property, and each
 * property here routes to that method, which ends the mutual forwarding set up in
 * AbstractFeatureAccessProvider.
 */
namespace ZENLALIA
{
    /**
     * Basic fine-grained access to a single feature with a single access provider.
     */
    public abstract class BasicFeatureAccessProvider : AbstractFeatureAccessProvider
    {
        public abstract bool GetFeatureAccessibility(GameFeature _feature);

        #region Seal

        /// <summary>
        /// Sealed so that no subclass can bring back the base getter, which would call
        /// IsFeatureAccessible and come back to this property. Every feature query therefore goes
        /// through GetFeatureAccessibility.
        /// </summary>
        public sealed override bool IsFreeEnergyAvailable
        {
            get { return GetFeatureAccessibility(GameFeature.FreeEnergy); }
        }

        public sealed override bool IsQuickGameAccessible
        {
            get { return GetFeatureAccessibility(GameFeature.QuickGame); }
        }

        public sealed override bool IsDailyBoostAccessible
        {
            get { return GetFeatureAccessibility(GameFeature.DailyBoost); }
        }

        public sealed override bool IsCustomWorkoutAccessible
        {
            get { return GetFeatureAccessibility(GameFeature.CustomWorkout); }
        }

        public sealed override bool IsTimedModeAccessible
        {
            get { return GetFeatureAccessibility(GameFeature.TimedMode); }
        }

        public sealed override bool IsRelaxedModeAccessible
        {
            get { return GetFeatureAccessibility(GameFeature.RelaxedMode); }
        }

        public sealed override bool IsInsaneModeAccessible
        {
            get { return GetFeatureAccessibility(GameFeature.InsaneMode); }
        }
        
        public sealed override bool IsPremiumContentAccessible
        {
            get { return GetFeatureAccessibility(GameFeature.PremiumContent); }
        }

        public sealed override bool IsStatsAccessible
        {
            get { return GetFeatureAccessibility(GameFeature.Stats); }
        }

        #endregion
    }
}
