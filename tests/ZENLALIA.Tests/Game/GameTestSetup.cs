using System;
using System.Collections.Generic;
using System.Threading;
using GameServer;
using Newtonsoft.Json.Linq;
using Brimenex.ConnectionMode;
using Brimenex.Core;
using Brimenex.Core.Config;
using Brimenex.DeviceInfo;
using Brimenex.Events;
using Brimenex.Leaderboards;
using Brimenex.Resources;
using ValleRia.Application;
using ValleRia.Application.AppStateChange;
using ValleRia.Core;
using ValleRia.DeviceInfo;
using ValleRia.Events;
using ValleRia.PersistentStorage;
using ValleRia.Tick;
using ZENLALIA.Tests.Backend;

namespace ZENLALIA.Tests.Game
{
	/// <summary>
	/// Brings the game up as its start does, as far as the rules under test need: the framework
	/// (SW, storage, ticks), the core services, then Luminus set up with the game's own
	/// ZENLALIAConfig (which registers the game's rules), online against a server URL or offline.
	/// </summary>
	public static class GameTestSetup
	{
		private class MemoryStorageFactory : IStorageFactory
		{
			public IPersistentStorage GetStorage()
			{
				return new MockPersistentStorage();
			}
		}

		/// <summary>
		/// Ticks the framework when the test says so, on the test's own thread, as the engine's
		/// frames do in the game; the waits below tick it while they wait.
		/// </summary>
		private class TestTickAgent : AbstractTickAgent
		{
			public override void Start()
			{
			}

			public override void Stop()
			{
			}

			public void Tick()
			{
				SendTick(0.01f);
			}
		}

		/// <summary>
		/// The catalogue entry of the energy extension, which the energy's refill delays depend on.
		/// </summary>
		private const string kEnergyExtensionJson = "{\"name\": \"EnergyExtension\", \"version\": 1, \"traits\": [\"non-consumable\"]}";

		private static TestTickAgent s_tickAgent;
		private static bool s_contentLoaded;

		/// <summary>
		/// The framework, the core services that the game's helpers read when first touched, and the
		/// game's vars (content).
		/// </summary>
		public static void StartFramework()
		{
			if (s_tickAgent == null) {
				s_tickAgent = new TestTickAgent();
			}
			SW.Init("zenlalia-tests", "ZENLALIA", true);
			SW.CreatePersistentStorage(new MemoryStorageFactory());
			SW.SetTickAgent(s_tickAgent);
			SW.SetPlatformDetector(new MacroPlatformDetector());
			SW.SetAppStateChangeHelper(UnityAppStateChangeHelper.Instance);
			ServicesSetup.SetupCoreUtils();
			ServicesSetup.SetupNotifications();
			if (!s_contentLoaded) {
				global::Vars.i.Load();
				s_contentLoaded = true;
			}
		}

		/// <summary>
		/// A fresh Luminus set up with the game's config. Offline uses a fixed offline connection
		/// mode, as the game does when it runs offline only.
		/// </summary>
		public static Luminus StartLuminus(string _serverUrl, AbstractConnectionMode.Mode _mode)
		{
			StartFramework();
			Luminus.Reset();
			ILuminusDeviceInfoProvider deviceInfo = new LuminusDeviceInfoProvider(new MockDeviceInfoProvider(new Dictionary<string, object>() {
				{ "device_id", "test-device" },
				{ "app_version", "1.0" },
				{ "metadata", new Dictionary<string, string>() }
			}));
			LeaderboardsConfig leaderboards = new LeaderboardsConfig(
				new MetricsBasedBestScoreProvider(Luminus.Instance.GameMetricsMgr, new SimpleMetricNameTransformer(_id => _id)),
				new ThresholdBasedRankingRequestOptimizer(1000f, 15000f, 1.2f));
			ZENLALIAConfig config = new ZENLALIAConfig("android", "test-game", LuminusTestSetup.NewWritablePath(), _serverUrl, SW.Storage,
				SW.AppHelper, ZENLALIAAuthHelper.GetAuthMethodsByPriority(), deviceInfo, leaderboards);
			if (_mode == AbstractConnectionMode.Mode.Offline) {
				config.Add(new ComposableConfigContainer("connection_mode", (IComposableConfigContainer _container, ConfigParameters _parameters) => {
					return new BaseConnectionMode(_parameters.EventDispatcher, AbstractConnectionMode.Mode.Offline);
				}));
			}
			Luminus.Instance.Setup(config);
			return Luminus.Instance;
		}

		/// <summary>
		/// Online: logs in against the server and loads the player's content, as the start does.
		/// </summary>
		public static Luminus StartOnline(LocalGameServer _server)
		{
			_server.Resources.Add(JObject.Parse(kEnergyExtensionJson));
			Luminus lum = StartLuminus(_server.Url, AbstractConnectionMode.Mode.Online);
			RunAndWait<UserTokenApplied>(lum, () => lum.Login());
			RunAndWait<StandardContentLoaded>(lum, () => lum.RequestStandardUserContent());
			return lum;
		}

		/// <summary>
		/// Ticks the framework until the condition holds; Luminus's answers reach the game on a tick.
		/// </summary>
		public static void WaitUntil(Func<bool> _condition, string _what)
		{
			DateTime end = DateTime.UtcNow + LuminusTestSetup.Timeout;
			while (!_condition()) {
				NUnit.Framework.Assert.Less(DateTime.UtcNow, end, "timed out waiting for " + _what);
				s_tickAgent.Tick();
				Thread.Sleep(5);
			}
		}

		/// <summary>
		/// Runs the action and ticks the framework until the first event of type E comes from the
		/// dispatcher.
		/// </summary>
		public static E RunAndWait<E>(IEventDispatcher _dispatcher, Action _action) where E : Event
		{
			E received = null;
			EventReceiver<E>.ListenOnce(_dispatcher, _ev => { received = _ev; });
			_action();
			WaitUntil(() => received != null, typeof(E).Name);
			return received;
		}

		/// <summary>
		/// The game's services, registered once Luminus is set up, as the start does.
		/// </summary>
		public static void StartServices()
		{
			ServicesSetup.SetupAll();
		}

		/// <summary>
		/// The energy services as the start registers them after the others, over a per-user
		/// storage of their own, so that no test sees energy that another one spent.
		/// </summary>
		public static IEnergyMgr StartEnergy()
		{
			if (Luminus.Instance.ResourceMgr.GetResource("EnergyExtension") == null) {
				Luminus.Instance.ResourceMgr.AddResource(new GameResource("EnergyExtension", 1));
			}
			StartServices();
			ServicesByID.AddService("filebased_storage_per_user", new MockPersistentStorage());
			ServicesSetup.SetupEnergyRelated();
			return ServicesByType.GetService<IEnergyMgr>();
		}
	}
}
