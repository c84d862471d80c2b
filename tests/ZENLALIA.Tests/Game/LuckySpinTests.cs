using NUnit.Framework;
using GameServer;
using Brimenex.ConnectionMode;
using Brimenex.Core;
using Brimenex.Events;
using ValleRia.Application;
using Brimenex.Resources;
using ZENLALIA.Tests.Backend;

namespace ZENLALIA.Tests.Game
{
	/// <summary>
	/// The lucky spin through LuckySpinStateMgr as ServicesSetup.SetupLuckySpin creates it: the
	/// wheel and the prize come from the server's spin rules; the game's own refuse offline.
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

		/// <summary>
		/// The server stand-in as the program starts it, whose own spin rules draw the wheel and the
		/// prize, and the game logged in to it with its services up.
		/// </summary>
		private Luminus StartOnline()
		{
			m_server = Program.StartServer();
			Luminus lum = GameTestSetup.StartOnline(m_server);
			GameTestSetup.StartEnergy();
			ServicesSetup.SetupAdPublisher();
			return lum;
		}

		private static LuckySpinStateMgr StartSpin()
		{
			ServicesSetup.SetupLuckySpin();
			return ServicesByType.GetService<LuckySpinStateMgr>();
		}

		[Test]
		public void TheDrawnPrizeWaitsForAnAdAndTheSpunWheelGivesIt()
		{
			Luminus lum = StartOnline();
			LuckySpinStateMgr spin = StartSpin();
			LuminusTestSetup.WaitUntil(() => spin.CurrentState == LuckySpinState.WheelKnown, "the wheel");

			// No ad is ever available: the drawn prize waits for the next spin.
			LuminusTestSetup.RunAndWait<SpinAdFailed>(spin, () => spin.HandleSpinPressed());
			Assert.AreEqual(LuckySpinState.PrizeKnown, spin.CurrentState);
			ResourceSnip prize = LuckySpinUtils.GetPrize(LuckySpinUtils.GetWheel(), LuckySpinUtils.GetPrize());
			int before = lum.GetResourceCount(prize.Name);

			spin.HandleSpinWheel();
			LuminusTestSetup.RunAndWait<PrizeCollected>(spin, () => spin.HandleWheelSpinComplete());

			Assert.AreEqual(LuckySpinState.PrizeCollected, spin.CurrentState);
			Assert.AreEqual(before + prize.Count, lum.GetResourceCount(prize.Name));
			Assert.IsFalse(spin.CanSpinNow);
		}

		/// <summary>
		/// The next spin after a collected prize, when the server refuses the draw (it has no
		/// wheel): the collected prize is no drawn prize, so the wheel does not spin.
		/// </summary>
		[Test]
		public void ARefusedDrawAfterACollectedPrizeFails()
		{
			m_server = Program.StartServer();
			Luminus lum = GameTestSetup.StartOnline(m_server);
			GameTestSetup.StartEnergy();
			LocalGameServer.Account account = m_server.GetAccount(lum.UserToken);
			account.Metrics[LuckySpinConsts.kPrizeMetric] = "collected#1000000000";
			LuckySpinStateMgr spin = StartSpin();
			LuminusTestSetup.WaitUntil(() => spin.CurrentState == LuckySpinState.WheelKnown, "the wheel");
			Assert.IsTrue(LuckySpinUtils.GetPrize().Collected);

			account.Metrics.Remove(LuckySpinConsts.kWheelMetric);
			LuminusTestSetup.RunAndWait<PrizeRequestFailed>(spin, () => spin.HandleSpinPressed());

			Assert.AreNotEqual(LuckySpinState.PrizeKnown, spin.CurrentState);
		}

		[Test]
		public void OfflineNoPrizeCanBeDrawn()
		{
			GameTestSetup.StartLuminus("http://127.0.0.1:9/", AbstractConnectionMode.Mode.Offline);
			GameTestSetup.StartEnergy();
			LuckySpinStateMgr spin = StartSpin();

			LuminusTestSetup.RunAndWait<PrizeRequestFailed>(spin, () => spin.HandleSpinPressed());

			Assert.IsFalse(LuckySpinUtils.GetPrize().IsValid);
		}
	}
}
