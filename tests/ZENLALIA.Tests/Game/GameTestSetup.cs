using System;
using GameServer;
using Newtonsoft.Json.Linq;
using Brimenex.ConnectionMode;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Resources;
using ValleRia.Application;
using ValleRia.Application.AppStateChange;
using ValleRia.Core;
using ValleRia.PersistentStorage;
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
		/// The catalogue entry of the energy extension, which the energy's refill delays depend on.
		/// </summary>
		private const string kEnergyExtensionJson = "{\"name\": \"EnergyExtension\", \"version\": 1, \"traits\": [\"non-consumable\"]}";

		private static bool s_contentLoaded;

		/// <summary>
		/// The framework, the core services that the game's helpers read when first touched, and the
		/// game's vars (content).
		/// </summary>
		public static void StartFramework()
		{
			SW.Init("zenlalia-tests", "ZENLALIA", true);
			SW.CreatePersistentStorage(new MemoryStorageFactory());
			SW.SetTickAgent(LuminusTestSetup.TickAgent);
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
			return LuminusTestSetup.SetUp(_mode, (_deviceInfo, _leaderboards) => new ZENLALIAConfig("android", "test-game",
				LuminusTestSetup.NewWritablePath(), _serverUrl, SW.Storage, SW.AppHelper, ZENLALIAAuthHelper.GetAuthMethodsByPriority(),
				_deviceInfo, _leaderboards));
		}

		/// <summary>
		/// Online: logs in against the server and loads the player's content, as the start does.
		/// </summary>
		public static Luminus StartOnline(LocalGameServer _server)
		{
			_server.Resources.Add(JObject.Parse(kEnergyExtensionJson));
			Luminus lum = StartLuminus(_server.Url, AbstractConnectionMode.Mode.Online);
			LuminusTestSetup.RunAndWait<UserTokenApplied>(lum, () => lum.Login());
			LuminusTestSetup.RunAndWait<StandardContentLoaded>(lum, () => lum.RequestStandardUserContent());
			return lum;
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
