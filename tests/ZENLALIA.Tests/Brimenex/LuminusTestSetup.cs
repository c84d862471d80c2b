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
		/// Ticks the framework on a thread of its own, as the engine's frames do in the game (the
		/// command runner waits for ticks between commands).
		/// </summary>
		private class ThreadTickAgent : AbstractTickAgent
		{
			private volatile bool m_running;

			public override void Start()
			{
				m_running = true;
				Thread thread = new Thread(() => {
					while (m_running) {
						SendTick(0.01f);
						Thread.Sleep(10);
					}
				});
				thread.IsBackground = true;
				thread.Start();
			}

			public override void Stop()
			{
				m_running = false;
			}
		}

		private static ThreadTickAgent s_tickAgent;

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
			if (s_tickAgent == null) {
				s_tickAgent = new ThreadTickAgent();
				s_tickAgent.Start();
			}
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
			DefaultConfig config = new DefaultConfig(_serverUrl, "test-game", "android", _writablePath, new MockPersistentStorage(),
				new FixedVersionProvider(), new List<string>() { "facebook" }, deviceInfo, _mode, leaderboards);
			if (_mode == AbstractConnectionMode.Mode.Offline) {
				config.Add(new ComposableConfigContainer("connection_mode", (IComposableConfigContainer _container, ConfigParameters _parameters) => {
					return new BaseConnectionMode(_parameters.EventDispatcher, AbstractConnectionMode.Mode.Offline);
				}));
			}
			Luminus.Instance.Setup(config);
			return Luminus.Instance;
		}

		/// <summary>
		/// Runs the action and waits for the first event of type E (that _pred accepts) on the
		/// dispatcher.
		/// </summary>
		public static E RunAndWait<E>(IEventDispatcher _ed, Action _action, Func<E, bool> _pred = null) where E : Event
		{
			E received = null;
			ManualResetEvent done = new ManualResetEvent(false);
			EventReceiver<E>.ListenOnce(_ed, _ev => { received = _ev; done.Set(); }, _ev => _pred == null || _pred(_ev));
			_action();
			Assert.IsTrue(done.WaitOne(Timeout), "no " + typeof(E).Name + " came");
			return received;
		}
	}
}
