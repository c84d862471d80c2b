/*
 * Decides availability without wrapping another helper. Premium-only games open on a temporary
 * premium pass or on the unlocked "FreePass" feature. Other games open when the energy service
 * holds at least the energized game cost. The reported energy source is always Energy.
 */
using ValleRia.Logging;
using ValleRia.ExpiringAccess;
using ValleRia.Application;

namespace ZENLALIA
{
    public class FallbackGameAvaiHelper : AbstractGameAvaiWrapper
	{
		/// <summary>
		/// Uses the base constructor without a helper, so InternalHelper stays null and this class
		/// never defers.
		/// </summary>
		public FallbackGameAvaiHelper()
		{
	    }


		public override MinigameAvailabilityReason GetMinigameAvailabilityReason (string _minigame)
		{
			if (GameAvailUtils.IsPremiumOnly(_minigame))
			{
				return GetPremiumGamesAvailability();
			}

			if (GameAvailUtils.HasEnoughEnergy(_minigame))
			{
				return MinigameAvailabilityReason.Energized;
			}

			return MinigameAvailabilityReason.NotAvailable;
		}

		public override EnergySource CurrentEnergySource
		{
		    get { return EnergySource.Energy; }
		}

		private MinigameAvailabilityReason GetPremiumGamesAvailability()
		{
            // The temporary pass is checked before the permanent unlock, so a user with both gets
            // TempPremiumPass.
            if (HasTempPremiumPass())
            {
                return MinigameAvailabilityReason.TempPremiumPass;
            }

            if (HasEternalHeart())
            {
                return MinigameAvailabilityReason.EternalHeart;
            }

		    return MinigameAvailabilityReason.NotAvailablePremiumOnly;
		}

		private bool HasTempPremiumPass()
		{
		    IExpiringAccessProvider expirationService = ServicesByType.GetService<IExpiringAccessProvider>();
		    return expirationService.IsFeatureActive("premium");
		}

		private bool HasEternalHeart()
		{
			return ZENLALIALumHelper.Instance.IsFeatureUnlocked("FreePass");
		}
	}
}
