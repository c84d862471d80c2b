/*
 * Builds the ad networks and placements from runtime environment variables. A comma-separated list
 * of network IDs is read once, filtered and cached. AllManagers creates a manager for each known
 * ID in that list. AllPlacements builds a fixed set of placements, parses a serialized config,
 * keeps only network entries whose IDs are enabled, applies hard-coded defaults and passes each
 * placement to the config provider. A static helper reads the odds for non-rewarded interstitials
 * separately, with a numeric fallback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Brimenex.Core;
using ValleRia.Ads;
using ValleRia.Core;
using ValleRia.Logging;
using ValleRia.Unity.Ads.Networks;

namespace ZENLALIA
{
    public class StandardAdSetup : IAdSetup
    {
		/// <summary>
		/// Used only when neither the platform-specific variable nor the global enabled-networks
		/// variable is set.
		/// </summary>
		private const string DEFAULT_NETWORKS = "chartboost,unity_ads,ad_colony,supersonic,vungle,windows_store";
		private const string kPlatformEnabledFormat = "ad_networks_enabled_{0}";
		private const string kGlobalEnabledFormat = "ad_networks_enabled";
		private const string kPlatformSerializedConfig = "ad_network_config_{0}";
		private const string kGlobalSerializedConfig = "ad_network_config";
		private const string kPlatformInterstitialOdds = "non_rewarded_ads_interstitial_odds{0}";
		private const string kGlobalInterstitialOdds = "non_rewarded_ads_interstitial_odds";

		/// <summary>
		/// Filled on the first read of EnabledManagerIDs and never rebuilt, so environment changes
		/// after that first read are not picked up.
		/// </summary>
		private IList<string> m_cachedEnabledManagerIds;

		private IList<string> EnabledManagerIDs
		{
			get
			{
				if(m_cachedEnabledManagerIds == null)
				{
					m_cachedEnabledManagerIds = new List<string>();
					// Just in case we want a different config per platform
					string csv = Luminus.Instance.GetRuntimeEnvironmentVar(
						string.Format(kPlatformEnabledFormat, SW.CurrentPlatformName),
						Luminus.Instance.GetRuntimeEnvironmentVar(kGlobalEnabledFormat, DEFAULT_NETWORKS));
					Logger.Info("Activated Ad Networks: "+csv);
					// The split does no trimming, so " vungle" stays distinct from "vungle". An
					// empty value yields one empty entry, which passes the filter but matches no
					// network.
					List<string> requestedIDs = new List<string>(csv.Split(','));
					foreach(string requestedID in requestedIDs)
					{
						// Duplicates in the list are kept here, but they do not produce duplicate
						// managers, because AllManagers tests membership with Contains.
						if (CanEnableNetwork(requestedID))
						{
							m_cachedEnabledManagerIds.Add(requestedID);
						}
					}
				}
				return m_cachedEnabledManagerIds;
			}
		}

		private bool CanEnableNetwork(string _networkID)
		{
			// Only "windows_store" is rejected. Every other ID, including unknown ones, is allowed
			// through and kept in the cached list.
			switch (_networkID)
			{
			case "chartboost":
				return true;
			case "ad_colony":
				return true;
			case "unity_ads":
				return true;
			case "supersonic":
				return true;
			case "vungle":
				return true;
			case "windows_store":
				return false;
			}
			return true;
		}

		public virtual IEnumerable<AbstractAdNetworkMgr> AllManagers
		{
		    get
		    {
		        // New manager objects are created on each read of this property. They are created
		        // in the fixed order below, whatever order the configured list uses.
		        IList<string> networks = EnabledManagerIDs;
		        Logger.Debug("EnabledManagerIDs=" + string.Join(",", networks.ToArray()));
		        List<AbstractAdNetworkMgr> managers = new List<AbstractAdNetworkMgr>();
		        if (networks.Contains("unity_ads"))
		        {
		            AbstractAdNetworkMgr mgr = RegisterUnityAds();
		            // A Register method may return null; such networks are left out instead of
		            // added as null entries.
		            if (mgr != null)
		            {
		                managers.Add(mgr);
		            }
		        }
				if (networks.Contains("chartboost"))
				{
					AbstractAdNetworkMgr mgr = RegisterChartboost();
					if (mgr != null)
					{
						managers.Add(mgr);
					}
				}
				if (networks.Contains("ad_colony"))
				{
					AbstractAdNetworkMgr mgr = RegisterAdColony();
					if (mgr != null)
					{
						managers.Add(mgr);
					}
				}
				if (networks.Contains("vungle"))
				{
					AbstractAdNetworkMgr mgr = RegisterVungle();
					if (mgr != null)
					{
						managers.Add(mgr);
					}
				}
				if (networks.Contains("supersonic"))
				{
					AbstractAdNetworkMgr mgr = RegisterSupersonic();
					if (mgr != null)
					{
						managers.Add(mgr);
					}
				}
				if (networks.Contains("windows_store"))
				{
					// RegisterMsUniversalAds returns null, so this branch adds nothing even when
					// the ID is present.
					AbstractAdNetworkMgr mgr = RegisterMsUniversalAds();
					if (mgr != null)
					{
						managers.Add(mgr);
					}
				}

				return managers;
		    }
		}

	    public virtual IEnumerable<AdPlacement> AllPlacements
	    {
	        get
	        {	
		        // A fresh provider is built from the serialized config on every read of the
		        // property, so each read yields new placement objects.
		        StandardAdConfigProvider provider = new StandardAdConfigProvider(GetSerializedConfig());
		        List<AdPlacement> placements = new List<AdPlacement>();
				//This rate is used for the token, coins and some other reward video ads.
				StandardAdPlacement tokenRewardPlacement = new StandardAdPlacement( "TokenReward", AdType.AdTypeRewardedVideo);
		        // The candidate IDs go to the provider, and AddNetworkConfigs then drops any
		        // returned entry whose network is not enabled. With only "chartboost,vungle"
		        // enabled, this placement can get configs for those two networks at most.
		        AddNetworkConfigs(tokenRewardPlacement, provider.GetSupportedNetworks(tokenRewardPlacement, "chartboost", "ad_colony", "unity_ads", "vungle", "supersonic"));
				tokenRewardPlacement.MinSession = 0;
				tokenRewardPlacement.MaxRetries = 5;
				tokenRewardPlacement.DisplayOdds = 1.0f;
				// Called after the hard-coded values are set, so any changes the provider makes
				// are applied on top of them.
				provider.UpdatePlacement(tokenRewardPlacement);
				placements.Add(tokenRewardPlacement);
				//This rate is used for the energy
				StandardAdPlacement energyRewardPlacement = new StandardAdPlacement( "EnergyReward", AdType.AdTypeRewardedVideo);
				AddNetworkConfigs(energyRewardPlacement, provider.GetSupportedNetworks(energyRewardPlacement, "chartboost", "ad_colony", "unity_ads", "vungle", "supersonic"));
				energyRewardPlacement.MinSession = 0;
				energyRewardPlacement.MaxRetries = 5;
				energyRewardPlacement.DisplayOdds = 1.0f;
				provider.UpdatePlacement(energyRewardPlacement);
				placements.Add(energyRewardPlacement);
				//This rate is used for relax mode and to win a match incomplete
				StandardAdPlacement relaxedModeRewardPlacement = new StandardAdPlacement( "RelaxedModeReward", AdType.AdTypeRewardedVideo);
				AddNetworkConfigs(relaxedModeRewardPlacement, provider.GetSupportedNetworks(relaxedModeRewardPlacement, "chartboost", "ad_colony", "unity_ads", "vungle", "supersonic"));
				relaxedModeRewardPlacement.MinSession = 0;
				relaxedModeRewardPlacement.MaxRetries = 5;
				relaxedModeRewardPlacement.DisplayOdds = 1.0f;
				provider.UpdatePlacement(relaxedModeRewardPlacement);
				placements.Add(relaxedModeRewardPlacement);
				//This rate is used for xtra reward of the daily shop.
				StandardAdPlacement extraDailyReward = new StandardAdPlacement("ExtraDailyReward", AdType.AdTypeRewardedVideo);
				AddNetworkConfigs(extraDailyReward, provider.GetSupportedNetworks(extraDailyReward, "chartboost", "ad_colony", "unity_ads", "vungle", "supersonic"));
				extraDailyReward.MinSession = 0;
				extraDailyReward.MaxRetries = 5;
				extraDailyReward.DisplayOdds = 1.0f;
				provider.UpdatePlacement(extraDailyReward);
				placements.Add(extraDailyReward);
				//This rate is used for the lucky spin in shop. We cannot use supersonic because we don't have the incentive test and it will hurt user experience
				StandardAdPlacement luckySpin = new StandardAdPlacement("LuckySpinReward", AdType.AdTypeRewardedVideo);
				// Unlike the other rewarded placements, supersonic is left out of the candidates
				// here.
				AddNetworkConfigs(luckySpin, provider.GetSupportedNetworks(luckySpin, "chartboost", "ad_colony", "unity_ads", "vungle"));
				luckySpin.MinSession = 0;
				luckySpin.MaxRetries = 5;
				luckySpin.DisplayOdds = 1.0f;
				provider.UpdatePlacement(luckySpin);
				placements.Add(luckySpin);

				StandardAdPlacement mainMenuPlacement = new StandardAdPlacement("MainMenu", AdType.AdTypeInterstitial);
		        AddNetworkConfigs(mainMenuPlacement, provider.GetSupportedNetworks(mainMenuPlacement, "chartboost", "unity_ads", "supersonic"));
		        // Only MinSession is set for this interstitial; its other settings stay at the
		        // placement's defaults.
		        mainMenuPlacement.MinSession = 30;
		        provider.UpdatePlacement(mainMenuPlacement);
		        placements.Add(mainMenuPlacement);

				StandardAdPlacement quickGameMenuPlacement = new StandardAdPlacement("QuickGameMenuInterstitial", AdType.AdTypeInterstitial);
				AddNetworkConfigs(quickGameMenuPlacement, provider.GetSupportedNetworks(quickGameMenuPlacement, "chartboost", "unity_ads", "supersonic"));
				quickGameMenuPlacement.MinSession = 10;
				quickGameMenuPlacement.MinDelay = TimeSpan.FromMinutes(8);
				quickGameMenuPlacement.DisplayOdds = 1.0f;
				quickGameMenuPlacement.MaxRetries = 3;
				provider.UpdatePlacement(quickGameMenuPlacement);
				placements.Add(quickGameMenuPlacement);

		        //This rate is used for the forced video that appear when the player is in 12 min in a game and paused the game.
		        StandardAdPlacement forcedVideoEnergyReward = new StandardAdPlacement("ForcedVideoEnergyReward", AdType.AdTypeRewardedVideo);
				AddNetworkConfigs(forcedVideoEnergyReward, provider.GetSupportedNetworks(forcedVideoEnergyReward, "chartboost", "ad_colony", "unity_ads", "vungle", "supersonic"));
				forcedVideoEnergyReward.MinSession = 14;
				forcedVideoEnergyReward.MinDelay = TimeSpan.FromMinutes(4);
				forcedVideoEnergyReward.DisplayOdds = 1.0f;
				forcedVideoEnergyReward.MaxRetries = 5;
				provider.UpdatePlacement(forcedVideoEnergyReward);
				placements.Add(forcedVideoEnergyReward);

				StandardAdPlacement resultsInterstitial = new StandardAdPlacement("ResultsSingleGame", AdType.AdTypeInterstitial);
		        AddNetworkConfigs(resultsInterstitial, provider.GetSupportedNetworks(resultsInterstitial, "chartboost", "unity_ads", "supersonic"));
		        resultsInterstitial.MinSession = 4;
				resultsInterstitial.MaxRetries = 3;
		        // This placement uses 0.5, while the workout-complete placement below uses 0.7.
		        resultsInterstitial.DisplayOdds = 0.5f;
		        provider.UpdatePlacement(resultsInterstitial);
		        placements.Add(resultsInterstitial);

                StandardAdPlacement resultsWorkoutComplete = new StandardAdPlacement("ResultsWorkoutComplete", AdType.AdTypeInterstitial);
                AddNetworkConfigs(resultsWorkoutComplete, provider.GetSupportedNetworks(resultsWorkoutComplete, "chartboost", "unity_ads", "supersonic"));
		        resultsWorkoutComplete.MinSession = 4;
		        resultsWorkoutComplete.MaxRetries = 3;
		        resultsWorkoutComplete.DisplayOdds = 0.7f;
                provider.UpdatePlacement(resultsWorkoutComplete);
                placements.Add(resultsWorkoutComplete);

				StandardAdPlacement resultsWorkoutInProgress = new StandardAdPlacement("ResultsWorkoutInProgress", AdType.AdTypeInterstitial);
				// Gets no network configs and is disabled, yet it still goes through the provider
				// and is returned with the others.
				resultsWorkoutInProgress.Enabled = false;
		        provider.UpdatePlacement(resultsWorkoutInProgress);
		        placements.Add(resultsWorkoutInProgress);

		        return placements;
	        }
	    }

	    /// <summary>
	    /// Each network/odds pair is passed through unchanged, so the default odds of
	    /// AddNetworkConfig never apply on this path.
	    /// </summary>
	    private void AddNetworkConfigs(AdPlacement _placement, IList<NetworkOdds> _networks)
	    {
			foreach (NetworkOdds networkOdd in _networks)
			{
				AddNetworkConfig(_placement, networkOdd.NetworkID, networkOdd.Odds);
			}
		}

	    private void AddNetworkConfig(AdPlacement _placement, string _networkID, float _odds = 1f)
	    {
		    // Reads the cached enabled list, so a network filtered out there gets no config on any
		    // placement.
		    if (EnabledManagerIDs.Contains(_networkID))
		    {
				_placement.AddNetworkConfig(new NetworkConfigForPlacement(_placement, _networkID, _odds));
			}
	    }

		private string GetSerializedConfig()
		{
			// Same fallback chain as the enabled list: platform key, then global key, then an
			// empty string.
			return Luminus.Instance.GetRuntimeEnvironmentVar(
				string.Format(kPlatformSerializedConfig, SW.CurrentPlatformName),
				Luminus.Instance.GetRuntimeEnvironmentVar(kGlobalSerializedConfig, string.Empty));
		}

	    public static double GetOddsForNonRewardedInterstitials()
	    {
		    // Formatted with the invariant culture below, so the fallback text parses back with
		    // the same culture.
		    double defaultOdds = 0.5;
		    string result = Luminus.Instance.GetRuntimeEnvironmentVar(
				string.Format(kPlatformInterstitialOdds, SW.CurrentPlatformName),
				Luminus.Instance.GetRuntimeEnvironmentVar(kGlobalInterstitialOdds, defaultOdds.ToString(CultureInfo.InvariantCulture)));
			try
			{
				// The invariant culture makes the parse independent of device locale. A value such
				// as "abc" throws, is logged, and 0.5 is returned instead.
				return Convert.ToDouble(result, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				Logger.Error("Invalid number format for intertitial odds. Cannot convert to double: "
					+ result);
				return defaultOdds;
			}
	    }

		private AbstractAdNetworkMgr RegisterChartboost()
		{
			ChartboostMgr mgr = new ChartboostMgr(SW.CurrentPlatformMarket, "YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
			return mgr;
		}

		private AbstractAdNetworkMgr RegisterAdColony()
		{
			// The keys match the names of the rewarded-video placements built in AllPlacements;
			// the interstitial placements have no entry here.
			Dictionary<string, string> placementSlots = new Dictionary<string, string>
			{
				{"TokenReward", "YOUR_ADCOLONY_ZONE_ID_TOKEN_REWARD"},
				{"EnergyReward", "YOUR_ADCOLONY_ZONE_ID_ENERGY_REWARD"},
				{"ExtraDailyReward", "YOUR_ADCOLONY_ZONE_ID_EXTRA_DAILY_REWARD"},
				{"RelaxedModeReward", "YOUR_ADCOLONY_ZONE_ID_RELAXED_MODE_REWARD"},
				{"ForcedVideoEnergyReward", "YOUR_ADCOLONY_ZONE_ID_FORCED_VIDEO_ENERGY_REWARD"},
                {"LuckySpinReward", "YOUR_ADCOLONY_ZONE_ID_LUCKY_SPIN_REWARD"}
            };
			AdColonyMgr mgr = new AdColonyMgr(SW.AppHelper.Version, SW.CurrentPlatformMarket, "YOUR_ADCOLONY_APP_ID", placementSlots);
			// Both popups around reward videos are turned off for this network.
			mgr.ShowPopupBeforeRewardVideo = false;
			mgr.ShowPopupAfterRewardVideo = false;
			return mgr;
		}

		private AbstractAdNetworkMgr RegisterUnityAds()
		{
		    // Developer mode is passed as the manager's test-device flag.
		    bool testDeviceVar = SW.AppHelper.DeveloperMode;
			UnityAdsMgr mgr = new UnityAdsMgr(
				"YOUR_UNITY_ADS_GAME_ID",
		        testDeviceVar);
            return mgr;
		}

		private AbstractAdNetworkMgr RegisterVungle()
		{
			VungleMgr mgr = new VungleMgr("YOUR_VUNGLE_APP_ID");
			return mgr;
		}

		private AbstractAdNetworkMgr RegisterSupersonic()
		{
			// Passes the helper's user token, or the last one used, to the manager.
			SupersonicMgr mgr = new SupersonicMgr("YOUR_SUPERSONIC_APP_KEY", ZENLALIALumHelper.Instance.UserTokenOrLastUsed);
			return mgr;
		}

		private AbstractAdNetworkMgr RegisterMsUniversalAds()
		{
			// AllManagers skips this null result, so no manager is registered for this ID.
			return null;
		}

		private AbstractAdNetworkMgr GetWindowsAdMgr()
		{
			return null;
		}
    }
}
