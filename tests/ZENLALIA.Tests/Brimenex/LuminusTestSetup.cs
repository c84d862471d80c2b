using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NUnit.Framework;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.Tick;
using ValleRia.DeviceInfo;
using ValleRia.Events;
using ValleRia.PersistentStorage;
using Brimenex.Commands;
using Brimenex.ConnectionMode;
using Brimenex.Core;
using Brimenex.Core.Config;
using Brimenex.DeviceInfo;
using Brimenex.Leaderboards;

namespace ZENLALIA.Tests.Backend
{
	/// <summary>
	/// Sets up the shared Luminus instance as the game does (a DefaultConfig, then Setup), online
	/// against a server URL or offline, and waits for the events its worker thread dispatches.
	/// </summary>
	public static class LuminusTestSetup
	{
		public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);

		private class FixedVersionProvider : IHistoricalVersionProvider
		{
			public string Version { get { return "1.0"; } }
			public string LastVersion { get { return "1.0"; } }
			public string FirstVersion { get { return "1.0"; } }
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

		private static readonly TestTickAgent s_tickAgent = new TestTickAgent();

		/// <summary>
		/// The tick agent that the waits below tick.
		/// </summary>
		public static AbstractTickAgent TickAgent
		{
			get { return s_tickAgent; }
		}

		public static string NewWritablePath()
		{
			string path = Path.Combine(Path.GetTempPath(), "brimenex-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// A fresh Luminus set up with the default config. Offline uses a fixed offline connection
		/// mode, as the game's own config does when it runs offline only.
		/// </summary>
		public static Luminus SetUp(string _serverUrl, AbstractConnectionMode.Mode _mode, string _writablePath)
		{
			return SetUp(_mode, (_deviceInfo, _leaderboards) => new DefaultConfig(_serverUrl, "test-game", "android", _writablePath,
				new MockPersistentStorage(), new FixedVersionProvider(), new List<string>() { "facebook" }, _deviceInfo, _mode, _leaderboards));
		}

		/// <summary>
		/// A fresh Luminus set up with the config that _config makes from the test device and leaderboards.
		/// </summary>
		public static Luminus SetUp(AbstractConnectionMode.Mode _mode, Func<ILuminusDeviceInfoProvider, LeaderboardsConfig, DefaultConfig> _config)
		{
			SW.SetTickAgent(s_tickAgent);
			Luminus.Reset();
			ILuminusDeviceInfoProvider deviceInfo = new LuminusDeviceInfoProvider(new MockDeviceInfoProvider(new Dictionary<string, object>() {
				{ "device_id", "test-device" },
				{ "app_version", "1.0" },
				{ "metadata", new Dictionary<string, string>() }
			}));
			LeaderboardsConfig leaderboards = new LeaderboardsConfig(
				new MetricsBasedBestScoreProvider(Luminus.Instance.GameMetricsMgr, new SimpleMetricNameTransformer(_id => _id)),
				new ThresholdBasedRankingRequestOptimizer(1000f, 15000f, 1.2f));
			DefaultConfig config = _config(deviceInfo, leaderboards);
			if (_mode == AbstractConnectionMode.Mode.Offline) {
				config.Add(new ComposableConfigContainer("connection_mode", (IComposableConfigContainer _container, ConfigParameters _parameters) => {
					return new BaseConnectionMode(_parameters.EventDispatcher, AbstractConnectionMode.Mode.Offline);
				}));
			}
			Luminus.Instance.Setup(config);
			return Luminus.Instance;
		}

		/// <summary>
		/// Ticks the framework until the condition holds; Luminus's answers reach the game on a tick.
		/// </summary>
		public static void WaitUntil(Func<bool> _condition, string _what)
		{
			DateTime end = DateTime.UtcNow + Timeout;
			while (!_condition()) {
				Assert.Less(DateTime.UtcNow, end, "timed out waiting for " + _what);
				s_tickAgent.Tick();
				Thread.Sleep(5);
			}
		}

		/// <summary>
		/// Runs the action and ticks the framework until the first event of type E (that _pred accepts) comes from the
		/// dispatcher.
		/// </summary>
		public static E RunAndWait<E>(IEventDispatcher _dispatcher, Action _action, Func<E, bool> _pred = null) where E : Event
		{
			E received = null;
			EventReceiver<E>.ListenOnce(_dispatcher, _ev => { received = _ev; }, _ev => _pred == null || _pred(_ev));
			_action();
			WaitUntil(() => received != null, typeof(E).Name);
			return received;
		}
	}
}
