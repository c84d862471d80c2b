/*
 * Supplies a fixed ad setup. The network managers come unchanged from the base setup, while the
 * placements are six hard-coded entries: three interstitials and three rewarded videos, each
 * routed to the "unity_ads" network with odds 1.
 */
namespace ZENLALIA {
	public class ForceAllAdSetup : StandardAdSetup {
		public ForceAllAdSetup() {
		}

		/// <summary>
		/// Sealed so subclasses cannot change the manager list; it simply forwards to the base
		/// class.
		/// </summary>
		public sealed override System.Collections.Generic.IEnumerable<ValleRia.Ads.AbstractAdNetworkMgr> AllManagers {
			get {
				return base.AllManagers;
			}
		}

		public sealed override System.Collections.Generic.IEnumerable<ValleRia.Ads.AdPlacement> AllPlacements {
			get {
				// Each read of this property builds a fresh list with new placement objects, so
				// two reads return distinct instances.
				var placements = new System.Collections.Generic.List<ValleRia.Ads.AdPlacement>();
				// Main Menu
				var mainMenu = new ValleRia.Ads.StandardAdPlacement("MainMenu", ValleRia.Ads.AdType.AdTypeInterstitial);
				AddNetworkConfig(mainMenu, "unity_ads");
				placements.Add(mainMenu);


				// Single Game
				var singleGame = new ValleRia.Ads.StandardAdPlacement("ResultsSingleGame", ValleRia.Ads.AdType.AdTypeInterstitial);
				AddNetworkConfig(singleGame, "unity_ads");
				placements.Add(singleGame);

				// Workout 
				var workout = new ValleRia.Ads.StandardAdPlacement("ResultsWorkoutComplete", ValleRia.Ads.AdType.AdTypeInterstitial);
				AddNetworkConfig(workout, "unity_ads");
				placements.Add(workout);

				// Reward
				var tokenReward = new ValleRia.Ads.StandardAdPlacement("TokenReward", ValleRia.Ads.AdType.AdTypeRewardedVideo);
				AddNetworkConfig(tokenReward, "unity_ads");
				placements.Add(tokenReward);

				var energyReward = new ValleRia.Ads.StandardAdPlacement("EnergyReward", ValleRia.Ads.AdType.AdTypeRewardedVideo);
				AddNetworkConfig(energyReward, "unity_ads");
				placements.Add(energyReward);

				var relaxedModeReward = new ValleRia.Ads.StandardAdPlacement("RelaxedModeReward", ValleRia.Ads.AdType.AdTypeRewardedVideo);
				AddNetworkConfig(relaxedModeReward, "unity_ads");
				placements.Add(relaxedModeReward);

				return placements;
			}
		}
		/// <summary>
		/// Odds default to 1, the value every placement above gets since none passes its own.
		/// </summary>
		private void AddNetworkConfig(ValleRia.Ads.AdPlacement _placement, string _networkID, float _odds = 1f) {
			_placement.AddNetworkConfig(new ValleRia.Ads.NetworkConfigForPlacement(_placement, _networkID, _odds));
		}
	}
}
