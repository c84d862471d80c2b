using NUnit.Framework;
using GameServer;
using Brimenex.ConnectionMode;
using Brimenex.Core;
using Brimenex.Events;
using ValleRia.Application;
using ValleRia.Utils.Date;
using ZENLALIA.Tests.Backend;

namespace ZENLALIA.Tests.Game
{
	/// <summary>
	/// The lucky spin through LuckySpinStateMgr as ServicesSetup.SetupLuckySpin creates it: the
	/// wheel and the prize come from the server's spin rules, which refuse offline.
	/// </summary>
	[TestFixture]
	public class LuckySpinTests
	{
		private LocalGameServer m_server;

		[TearDown]
		public void TearDown()
		{
			Luminus.Reset();
			if (m_server != null) {
				m_server.Dispose();
				m_server = null;
			}
		}

		private static string Now
		{
			get { return DateUtils.GetUNIXTimestampUTC().ToString(); }
		}

		/// <summary>
		/// A server whose spin rules draw the first slot, worth 50 tokens, and the game logged in
		/// to it with its services up.
		/// </summary>
		private Luminus StartOnline()
		{
			m_server = new LocalGameServer();
			m_server.Rules["get_lucky_spin_wheel"] = (_rule, _resources, _parameters, _account) => {
				_account.Metrics["lucky_spin_wheel"] = "tokens:50,tokens:10,tokens:20,tokens:30,tokens:40,tokens:60,tokens:70,tokens:80,tokens:90#" + Now;
				return true;
			};
			m_server.Rules["get_lucky_spin_prize"] = (_rule, _resources, _parameters, _account) => {
				_account.Metrics["lucky_spin_prize"] = "0#" + Now;
				return true;
			};
			m_server.Rules["collect_lucky_spin_prize"] = (_rule, _resources, _parameters, _account) => {
				int tokens;
				_account.State.TryGetValue("tokens", out tokens);
				_account.State["tokens"] = tokens + 50;
				_account.Metrics["lucky_spin_prize"] = "collected#" + Now;
				return true;
			};
			Luminus lum = GameTestSetup.StartOnline(m_server);
			GameTestSetup.StartEnergy();
			return lum;
		}

		private static LuckySpinStateMgr StartSpin()
		{
			ServicesSetup.SetupLuckySpin();
			return ServicesByType.GetService<LuckySpinStateMgr>();
		}

		[Test]
		public void TheSpunWheelGivesThePrizeTheServerDrew()
		{
			Luminus lum = StartOnline();
			LuckySpinStateMgr spin = StartSpin();
			GameTestSetup.WaitUntil(() => spin.CurrentState == LuckySpinState.WheelKnown, "the wheel");

			spin.HandleSpinWheel();
			PrizeCollected collected = GameTestSetup.RunAndWait<PrizeCollected>(spin, () => spin.HandleWheelSpinComplete());

			Assert.AreEqual(LuckySpinState.PrizeCollected, spin.CurrentState);
			Assert.AreEqual(50, lum.GetResourceCount("tokens"));
			Assert.IsFalse(spin.CanSpinNow);
		}

		[Test]
		public void WithoutAnAdToWatchTheDrawnPrizeWaitsForTheNextSpin()
		{
			StartOnline();
			ServicesSetup.SetupAdPublisher();
			LuckySpinStateMgr spin = StartSpin();
			GameTestSetup.WaitUntil(() => spin.CurrentState == LuckySpinState.WheelKnown, "the wheel");

			GameTestSetup.RunAndWait<SpinAdFailed>(spin, () => spin.HandleSpinPressed());

			Assert.AreEqual(LuckySpinState.PrizeKnown, spin.CurrentState);
			Assert.AreEqual(0, LuckySpinUtils.GetPrize().PrizeIndex);
		}

		[Test]
		public void OfflineNoPrizeCanBeDrawn()
		{
			GameTestSetup.StartLuminus("http://127.0.0.1:9/", AbstractConnectionMode.Mode.Offline);
			GameTestSetup.StartEnergy();
			LuckySpinStateMgr spin = StartSpin();

			GameTestSetup.RunAndWait<PrizeRequestFailed>(spin, () => spin.HandleSpinPressed());

			Assert.IsFalse(LuckySpinUtils.GetPrize().IsValid);
		}
	}
}
