/*
 * Grants features by Luminus resource ownership, with one resource name for each feature;
 * FreeEnergy comes from the game availability service instead. DailyBoost, TimedMode and any other
 * unmapped value are denied.
 */
namespace ZENLALIA
{
    public class LumStateBasedFeatureAccessProvider : BasicFeatureAccessProvider
    {
        public LumStateBasedFeatureAccessProvider()
        {
        }

        public override bool GetFeatureAccessibility(GameFeature _feature)
        {
            switch (_feature)
            {
                case GameFeature.FreeEnergy:
                    return GetIsFreeEnergyAvailable();
                case GameFeature.QuickGame:
                    return Brimenex.Core.Luminus.Instance.UserHasResource("SingleGameMode");
                case GameFeature.CustomWorkout:
                    return Brimenex.Core.Luminus.Instance.UserHasResource("CustomWorkout");
                case GameFeature.RelaxedMode:
                    return Brimenex.Core.Luminus.Instance.UserHasResource("RelaxedMode");
                case GameFeature.InsaneMode:
                    return Brimenex.Core.Luminus.Instance.UserHasResource("InsaneMode");
                case GameFeature.PremiumContent:
                    return Brimenex.Core.Luminus.Instance.UserHasResource("FreePass");
                case GameFeature.Stats:
                    return Brimenex.Core.Luminus.Instance.UserHasResource("Stats");
                default: 
                    return false;
            }
        }
        
        /// <summary>
        /// True whenever the current energy source is anything other than EnergySource.Energy. Any
        /// exception from the service lookup or the property read is caught and treated as no free
        /// energy, so a failed lookup denies the feature instead of failing the query.
        /// </summary>
        private static bool GetIsFreeEnergyAvailable()
        {
            try
            {
                EnergySource source = ValleRia.Application.ServicesByType.GetService<IGameAvailabilityHelper>().CurrentEnergySource;
                return source != EnergySource.Energy;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
