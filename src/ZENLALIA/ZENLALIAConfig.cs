/*
 * Builds the game's service configuration on top of DefaultConfig. The constructor passes the
 * helper's initial connection mode and a leaderboard setup to the base. It then registers the
 * offline rule executors on the Luminus rule manager and the context parsers on the
 * "context_parser" container. Next it adds the connection-mode setup for that mode and a defaults
 * cache store. GetStandardConfig fills in every constructor argument from the platform and app
 * singletons.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Brimenex.Core;
using Brimenex.Core.Config;
using Brimenex.ConnectionMode;
using Brimenex.Servercomm.Json;
using Brimenex.Leaderboards;
using ValleRia.Core;
using ValleRia.Logging;
using ValleRia.Application;
using ValleRia.PushNotifications;
using ValleRia.Actions;
using Brimenex.GameMetrics;
using ZENLALIA.Perks;
using Brimenex.Offers;

namespace ZENLALIA
{
	public class ZENLALIAConfig : DefaultConfig
	{
		public ZENLALIAConfig(string _platform, string _game, string _writablePath, string _serverPath, ValleRia.PersistentStorage.IPersistentStorage _persistentStorage, ValleRia.Application.IHistoricalVersionProvider _versionProvider, IList<string> _authsByPriority, Brimenex.DeviceInfo.ILuminusDeviceInfoProvider _deviceInfoProvider, LeaderboardsConfig _leaderboardsConfig)
            : base(_serverPath, _game, _platform, _writablePath, _persistentStorage, _versionProvider, _authsByPriority, _deviceInfoProvider, ZENLALIALumHelper.Instance.InitialConnectionMode, _leaderboardsConfig)
		{
            // The same provider goes to the base and is also kept here, typed as the ValleRia
            // device-info interface, so DeviceInfoProvider can return it.
            m_deviceInfoProvider = _deviceInfoProvider;

            SetupOfflineRules();
			SetupContextParsers();
			// Both the base constructor and this call take the initial mode from the same
			// ZENLALIALumHelper value, so the two always agree.
			SetConnectionMode(ZENLALIALumHelper.Instance.InitialConnectionMode);

            Add(new ComposableConfigContainer("default_cache_store", new ZENLALIADefaultsCacheStore()));

            AddAuthenticationProviders();
        }

        public ValleRia.DeviceInfo.IDeviceInfoProvider DeviceInfoProvider
        {
            get { return m_deviceInfoProvider; }
        }

        public static ZENLALIAConfig GetStandardConfig(string _writablePath)
        {
            // Argument order differs from the base call: here the platform comes first, while the
            // base receives the server path first.
            return new ZENLALIAConfig(SW.CurrentPlatformName, "<GAME_ID>", _writablePath, AppConfig.LUMINUS_SERVER_URL, SW.Storage, SW.AppHelper, ZENLALIAAuthHelper.GetAuthMethodsByPriority(), ZENLALIALumHelper.Instance.DeviceInfoProvider, GetLeaderboardsConfig());
        }

        private static LeaderboardsConfig GetLeaderboardsConfig()
        {
            // Best scores are read from game metrics whose names come from the leaderboard ID with
            // "_score" replaced by "_best_score", e.g. "daily_score" becomes "daily_best_score".
            LeaderboardsConfig config = new LeaderboardsConfig(
                new MetricsBasedBestScoreProvider(Luminus.Instance.GameMetricsMgr,
                    new SimpleMetricNameTransformer(_leaderboardID => _leaderboardID.Replace("_score", "_best_score")
                )),
                new ThresholdBasedRankingRequestOptimizer(1000f, 15000f, 1.2f));

            return config;
        }

		/// <summary>
		/// A single MetricModifyHelper instance is shared by all eight executors, together with the
		/// Luminus resource manager and runtime environment manager.
		/// </summary>
		private void SetupOfflineRules()
		{
            var resourceMgr = Luminus.Instance.ResourceMgr;
            var runtimeVars = Luminus.Instance.RuntimeEnvMgr;
            var metricsMgr = Luminus.Instance.GameMetricsMgr;
            var metricsModHelper = new MetricModifyHelper();

			// All registrations share one try. An ArgumentException from any RegisterExecutor call
			// skips the registrations after it, is logged, and construction carries on with the
			// rest of the setup.
			try 
			{
				Luminus.Instance.RuleManager.RegisterExecutor("game_score", 			new Content.ZENLALIAGameScoreRule(resourceMgr, runtimeVars, metricsModHelper));
				Luminus.Instance.RuleManager.RegisterExecutor("play_game", 				new Content.ZENLALIAPlayGameRule(resourceMgr, runtimeVars, metricsModHelper));
                Luminus.Instance.RuleManager.RegisterExecutor("rewarded_ad", 			new Content.ZENLALIAWatchRewawrdedVideoRule(resourceMgr, runtimeVars, metricsModHelper));
                Luminus.Instance.RuleManager.RegisterExecutor("consume_voucher", 		new Content.ZENLALIAConsumeVoucherRule(resourceMgr, runtimeVars, metricsModHelper));
                Luminus.Instance.RuleManager.RegisterExecutor("get_lucky_spin_wheel", 	new Content.ZENLALIAGetLuckySpinWheelRule(resourceMgr, runtimeVars, metricsModHelper));
                Luminus.Instance.RuleManager.RegisterExecutor("get_lucky_spin_prize", 	new Content.ZENLALIAGetLuckySpinPrizeRule(resourceMgr, runtimeVars, metricsModHelper));
                Luminus.Instance.RuleManager.RegisterExecutor("collect_lucky_spin_prize", new Content.ZENLALIACollectLuckySpinPrizeRule(resourceMgr, runtimeVars, metricsModHelper));
                Luminus.Instance.RuleManager.RegisterExecutor("collect_lucky_spin_grand_prize", new Content.ZENLALIACollectLuckySpinGrandPrizeRule(resourceMgr, runtimeVars, metricsModHelper));
			}
			catch (ArgumentException _ex)
			{
				SW.Logger.Error("Error during offline rule initialization (maybe rule already defined)", new Dictionary<string,object>() { { "exception", _ex } });
			}
		}

		private void SetupContextParsers()
		{
			// Twelve parsers are registered in a fixed order on the ContextParserMgr held by the
			// "context_parser" container: ten for game effects, then two for offers.
			var parserMgr = GetFromContainer<ContextParserMgr>("context_parser");

            parserMgr.RegisterParser(new ContextParserInGameScoreEffect());
            parserMgr.RegisterParser(new ContextParserInGameScoreMistakeEffect());
            parserMgr.RegisterParser(new ContextParserEndGameScoreEffect());
            parserMgr.RegisterParser(new ContextParserEndGameXPEffect());
            parserMgr.RegisterParser(new ContextParserEndGameTokensEffect());
            parserMgr.RegisterParser(new ContextParserMistakeSave());
            parserMgr.RegisterParser(new ContextParserTimeExtensionEnd());
            parserMgr.RegisterParser(new ContextParserTimeExtensionStart());
            parserMgr.RegisterParser(new ContextParserEnergyRefill());
            parserMgr.RegisterParser(new ContextParserExtraMovesEnd());

            parserMgr.RegisterParser(new ContextParserOffer());
            parserMgr.RegisterParser(new ContextParserLimitedOffer());
        }

		protected void SetConnectionMode(AbstractConnectionMode.Mode _initialMode)
		{
			// In offline mode the connection mode is a BaseConnectionMode created by a factory
			// lambda from the container parameters' event dispatcher, and a NullRecipe takes the
			// synchronization start and error-handler names. Any other mode gets a
			// ConnectionModeRecipe.
			if(_initialMode == AbstractConnectionMode.Mode.Offline) 
			{
				Add(new ComposableConfigContainer("connection_mode", (IComposableConfigContainer _container, ConfigParameters _parameters) => {
					return new BaseConnectionMode(_parameters.EventDispatcher, _initialMode);
				}));
				Add(new NullRecipe(new List<string>() { "synchronization_start", "synchronization_error_handler" }));
			}
			else
			{
                // ZENLALIAConnection.Instance is added to the list returned by
                // DefaultConnectionModeCheckers before the recipe receives it, so connection
                // availability is also checked through it.
                IList<IConnectionAvailability> connModeCheckers = DefaultConnectionModeCheckers;
                connModeCheckers.Add(ZENLALIAConnection.Instance);
                Add(new ConnectionModeRecipe(_initialMode, connModeCheckers));
			}

			SW.Logger.Info("--- Luminus is using '" + _initialMode.ToString() + "' connection mode", null);
		}
        
		private void AddAuthenticationProviders()
		{
		}

        private ValleRia.DeviceInfo.IDeviceInfoProvider m_deviceInfoProvider;
	}
}
