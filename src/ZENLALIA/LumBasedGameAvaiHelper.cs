/*
 * Checks permanent and temporary passes in a fixed order and defers to the wrapped helper when
 * none of them applies.
 */
using ValleRia.Logging;
using Brimenex.Core;

using ValleRia.ExpiringAccess;
using ValleRia.Application;


namespace ZENLALIA
{
	public class LumBasedGameAvaiHelper : AbstractGameAvaiWrapper
	{
		public LumBasedGameAvaiHelper(IGameAvailabilityHelper _helper)
			:base(_helper)
		{
		}

		/// <summary>
		/// The first match wins: the "FreePass" feature, an unlock of this minigame, a temporary
		/// premium pass, then the free and paid temporary energy passes. The energy passes only
		/// cover games that aren't premium-only. A premium-only game with just an energy pass
		/// therefore falls through to InternalHelper, which must be non-null.
		/// </summary>
		public override MinigameAvailabilityReason GetMinigameAvailabilityReason (string _minigame)
		{
			if (HasEternalHeart())
			{
				return MinigameAvailabilityReason.EternalHeart;
			}

			if (HasMegaCapsule(_minigame))
			{
				return MinigameAvailabilityReason.MegaCapsule;
			}

			if (HasTempPremiumPass()) 
			{
				return MinigameAvailabilityReason.TempPremiumPass;
			}

			if (HasFreeTempEnergyPass() && !GameAvailUtils.IsPremiumOnly(_minigame)) 
			{
				return MinigameAvailabilityReason.FreeTempEnergyPass;
			}

			if (HasTempEnergyPass() && !GameAvailUtils.IsPremiumOnly(_minigame)) 
			{
				return MinigameAvailabilityReason.TempEnergyPass;
			}

			
			return InternalHelper.GetMinigameAvailabilityReason(_minigame);
		}

		public override EnergySource CurrentEnergySource
		{
			// Uses the same priority as the reason lookup minus the per-game unlock, and never
			// asks the inner helper; with no pass it reports plain Energy.
			get
			{
                if (HasEternalHeart())
                    return EnergySource.EternalHeart;

                if (HasTempPremiumPass())
                    return EnergySource.TempPremiumPass;

                if (HasFreeTempEnergyPass())
                    return EnergySource.FreeTempEnergyPass;

				if (HasTempEnergyPass())
					return EnergySource.TempEnergyPass;


			    return EnergySource.Energy;
            }
		}

		private bool HasEternalHeart()
		{
			return ZENLALIALumHelper.Instance.IsFeatureUnlocked("FreePass");
		}

		private bool HasFreeTempEnergyPass()
		{
			// Each check fetches the expiring-access service anew and asks about its own feature
			// key: "free-energy" here, "energy" and "premium" below.
			IExpiringAccessProvider expirationService = ServicesByType.GetService<IExpiringAccessProvider>();
			return expirationService.IsFeatureActive("free-energy");
		}

		private bool HasTempEnergyPass()
		{
			IExpiringAccessProvider expirationService = ServicesByType.GetService<IExpiringAccessProvider>();
			return expirationService.IsFeatureActive("energy");
		}

        private bool HasTempPremiumPass()
        {
            IExpiringAccessProvider expirationService = ServicesByType.GetService<IExpiringAccessProvider>();
            return expirationService.IsFeatureActive("premium");
        }

		private bool HasMegaCapsule(string _minigame)
		{
			return ZENLALIALumHelper.Instance.IsMiniGameUnlocked(_minigame);
		}

        private MinigameAvailabilityReason GetPremiumGamesAvailability()
        {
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
	}
}
