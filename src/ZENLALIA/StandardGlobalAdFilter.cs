/*
 * Global ad gate that refuses ads when UserHasPurchasedLegacyIAPs is true, the energy source is
 * not Energy, or the user owns TokensSafe, TokensBox or RemoveAds. The checks run in that order,
 * and only the first refusal reason is logged. The placement argument is not used.
 */
using Brimenex.Core;
using ValleRia.Ads;
using ValleRia.Application;

namespace ZENLALIA {
	public class StandardGlobalAdFilter : IGlobalAdFilter {
		public StandardGlobalAdFilter() {
		}

		public bool AllowAds(AdPlacement _placement) {
			if (ZENLALIALumHelper.Instance.UserHasPurchasedLegacyIAPs()) {
				LogResult(false, "user has purchased legacy IAPs");
				return false;
			} else if (CurrentEnergySource != EnergySource.Energy) {
				LogResult(false, "current energy source is: " + CurrentEnergySource);
				return false;
			} else if (Luminus.Instance.UserHasResource("TokensSafe") || Luminus.Instance.UserHasResource("TokensBox")) {
				LogResult(false, "user has purchased the TokensBox or TokensSafe");
				return false;
			} else if (Luminus.Instance.UserHasResource ("RemoveAds")) {
				LogResult(false, "user has purchased RemoveAds");
				return false;
			}

			LogResult(true);
			return true;
		}

		private void LogResult(bool _result, string _msg = null) {
			// Allowed results are also logged at error level, so every call writes an error-level
			// entry.
			ValleRia.Core.SW.Logger.Error(string.Format("AllowedToDisplayAds? {0}, {1}", _result ? "YES" : "No", _msg));
		}

		private EnergySource CurrentEnergySource => ServicesByType.GetService<IGameAvailabilityHelper>().CurrentEnergySource;
	}
}
