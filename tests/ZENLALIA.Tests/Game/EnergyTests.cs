/*
 * Runs the energy manager through the same service registration the game uses, on an offline
 * Luminus that SetUp creates and TearDown resets for every test. GameTestSetup.StartEnergy has to
 * run after Luminus exists, because it adds resources and services to Luminus.Instance. Refills
 * come either from events awaited with RunAndWait or from resource changes that SendResourceChange
 * dispatches. Energy is then checked against MaxEnergy.
 */
using System.Collections.Generic;
using NUnit.Framework;
using Brimenex.ConnectionMode;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Resources;
using Brimenex.State;
using ValleRia.Application;
using ValleRia.Core;
using ValleRia.LocalNotifications;
using ValleRia.PersistentStorage;
using ZENLALIA.Tests.Backend;

namespace ZENLALIA.Tests.Game
{
	/// <summary>
	/// Energy as the start registers it (ServicesSetup.SetupEnergyRelated): spent by play, given
	/// back on time and by resources the player gets.
	/// </summary>
	[TestFixture]
	public class EnergyTests
	{
		/// <summary>
		/// Created again by SetUp for every test. Tests add resources, counts and runtime vars to
		/// it before energy starts.
		/// </summary>
		private Luminus m_lum;

		[SetUp]
		public void SetUp()
		{
			m_lum = GameTestSetup.StartLuminus("http://127.0.0.1:9/", AbstractConnectionMode.Mode.Offline);
		}

		[TearDown]
		public void TearDown()
		{
			Luminus.Reset();
		}

		private static void SendResourceChange(IDictionary<string, int> _gained)
		{
			// Puts each given count into the diff, as if the player had just received those
			// resources. The previous state passed with it is a new, empty UserState.
			BasicState diff = new BasicState();
			foreach (KeyValuePair<string, int> item in _gained) {
				diff.SetResourceCount(item.Key, item.Value);
			}
			LuminusDispatchProxy.Instance.DispatchEvent(new UserStateChange(new UserState(), diff));
		}

		[Test]
		public void SpentEnergyIsFilledUpByABoughtRefill()
		{
			GameResource refill = new GameResource("EnergyRefill", 1);
			refill.AddContext(new BuyableContext(new ResourceSnip("tokens", 10), new ResourceSnip("EnergyRefill", 1)));
			m_lum.ResourceMgr.AddResource(refill);
			m_lum.ResourceMgr.AddResource(new GameResource("tokens", 1));
			m_lum.UserStateMgr.SetResourceCount("tokens", 10);
			IEnergyMgr energy = GameTestSetup.StartEnergy();

			// Spending 3 from a full bar leaves MaxEnergy - 3. The refill then costs all 10
			// tokens, so the token count ends at 0.
			Assert.IsTrue(energy.Consume(3));
			Assert.AreEqual(energy.MaxEnergy - 3, energy.Energy);
			EnergyFilledUp filled = LuminusTestSetup.RunAndWait<EnergyFilledUp>(ServicesByType.GetService<IEnergySupervisor>(),
				() => ZENLALIALumHelper.Instance.UnlockResource("EnergyRefill"));

			Assert.AreEqual(EnergyFilledUp.Source.Purchase, filled.RefillSource);
			Assert.AreEqual(energy.MaxEnergy, energy.Energy);
			Assert.AreEqual(0, m_lum.GetResourceCount("tokens"));
		}

		[Test]
		public void ABoughtEnergyExtensionRaisesTheMaximumAndFillsUpToIt()
		{
			GameResource extension = new GameResource("EnergyExtension", 1);
			extension.AddContext(new BuyableContext(new ResourceSnip("tokens", 10), new ResourceSnip("EnergyExtension", 1)));
			m_lum.ResourceMgr.AddResource(extension);
			m_lum.ResourceMgr.AddResource(new GameResource("tokens", 1));
			m_lum.UserStateMgr.SetResourceCount("tokens", 10);
			IEnergyMgr energy = GameTestSetup.StartEnergy();
			// Read before the purchase, so the assertion shows that the maximum grew without
			// relying on a fixed number.
			int maxBefore = energy.MaxEnergy;
			energy.Consume(2);

			LuminusTestSetup.RunAndWait<EnergyFilledUp>(ServicesByType.GetService<IEnergySupervisor>(),
				() => ZENLALIALumHelper.Instance.UnlockResource("EnergyExtension"));

			Assert.Greater(energy.MaxEnergy, maxBefore);
			Assert.AreEqual(energy.MaxEnergy, energy.Energy);
		}

		[Test]
		public void SpentUnitsComeBackWhenTheirRefillTimeIsDue()
		{
			// Five zero-second delays make spent units due at once, so after spending 2 the test
			// only has to wait for EnergyFullyRestored.
			m_lum.RuntimeEnvMgr.AddVar("nrg_refill_delays_sec", "0,0,0,0,0");
			IEnergyMgr energy = GameTestSetup.StartEnergy();

			LuminusTestSetup.RunAndWait<EnergyFullyRestored>(energy, () => Assert.IsTrue(energy.Consume(2)));

			Assert.AreEqual(5, energy.MaxEnergy);
			Assert.AreEqual(5, energy.Energy);
		}

		[Test]
		public void SpendingMoreThanIsLeftIsRefusedAndSpendsNothing()
		{
			IEnergyMgr energy = GameTestSetup.StartEnergy();

			// A full bar cannot pay one more than the maximum. Consume returns false and Energy
			// stays at MaxEnergy.
			Assert.IsFalse(energy.Consume(energy.MaxEnergy + 1));
			Assert.AreEqual(energy.MaxEnergy, energy.Energy);
		}

		[Test]
		public void SpentEnergyAndItsRefillsAreKeptForTheNextStart()
		{
			IEnergyMgr energy = GameTestSetup.StartEnergy();
			IPersistentStorage storage = ServicesByID.GetService<IPersistentStorage>("filebased_storage_per_user");
			energy.Consume(2);

			// A second manager over the same per-user storage reads back what the first one saved:
			// two units spent, with a refill timer still running.
			EnergyMgr restarted = new EnergyMgr(ZENLALIALumHelper.Instance.GetEnergyRefillDelays(), storage, SW.TickAgent);

			Assert.AreEqual(energy.MaxEnergy - 2, restarted.Energy);
			Assert.Greater(restarted.TimeToUnitRefill.TotalSeconds, 0);
		}

		[Test]
		public void FreeUnitsAddTheirCountAndARefillInTheSameChangeWins()
		{
			IEnergyMgr energy = GameTestSetup.StartEnergy();
			energy.Consume(4);

			// After spending 4, two free units bring the bar to MaxEnergy - 2. The next change
			// also carries a full refill, and the bar ends full rather than at MaxEnergy - 1.
			SendResourceChange(new Dictionary<string, int>() { { "FreeEnergyUnitRefill", 2 } });
			Assert.AreEqual(energy.MaxEnergy - 2, energy.Energy);

			SendResourceChange(new Dictionary<string, int>() { { "FreeEnergyUnitRefill", 1 }, { "FreeEnergyRefill", 1 } });
			Assert.AreEqual(energy.MaxEnergy, energy.Energy);
		}

		[Test]
		public void TheTimedItemsExpiringNoticesHaveIdsOfTheirOwn()
		{
			// Each notice id must map to its own integer and back again, so the two expiring
			// notices can be told apart.
			LocalNotificationIdProvider ids = new LocalNotificationIdProvider();
			int generator = ids.NotificationIDToIntegerID(LocalNotificationsConsts.GENERATOR_EXPIRING_NOTICE);
			int monthlyPass = ids.NotificationIDToIntegerID(LocalNotificationsConsts.MONTHLY_PASS_EXPIRING_NOTICE);

			Assert.AreNotEqual(generator, monthlyPass);
			Assert.AreEqual(LocalNotificationsConsts.GENERATOR_EXPIRING_NOTICE, ids.IntegerIDToNotificationID(generator));
			Assert.AreEqual(LocalNotificationsConsts.MONTHLY_PASS_EXPIRING_NOTICE, ids.IntegerIDToNotificationID(monthlyPass));
		}

		[Test]
		public void NotificationsBuiltFromOneMetadataDictionaryKeepTheirOwnContext()
		{
			// Both notifications are built from the same dictionary. The assertions require each
			// one to report its own id under "context", so building the second must leave the
			// first unchanged.
			Dictionary<string, string> meta = new Dictionary<string, string>() { { "source", "energy" } };
			SLocalNotification first = new SLocalNotification("EnergyFullyRestored", "full", System.DateTime.Now, meta);
			SLocalNotification second = new SLocalNotification("DailyBoostAvailable", "boost", System.DateTime.Now, meta);

			Assert.AreEqual("EnergyFullyRestored", first.MetaData["context"]);
			Assert.AreEqual("DailyBoostAvailable", second.MetaData["context"]);
		}
	}
}
