using System.Linq;
using NUnit.Framework;
using GameServer;
using Brimenex.ConnectionMode;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.GameMetrics;
using Brimenex.Resources;
using ValleRia.Application;
using ZENLALIA.Migration;
using ZENLALIA.Perks;
using ZENLALIA.Tests.Backend;

namespace ZENLALIA.Tests.Game
{
	/// <summary>
	/// The game online against the server stand-in as the program starts it (Program.StartServer),
	/// which applies the game's own rules.
	/// </summary>
	[TestFixture]
	public class ServerRulesTests
	{
		private LocalGameServer m_server;
		private Luminus m_lum;

		[SetUp]
		public void SetUp()
		{
			m_server = Program.StartServer();
			m_lum = GameTestSetup.StartLuminus(m_server.Url, AbstractConnectionMode.Mode.Online);
			// As the start does: the services first, then the login and the player's content.
			GameTestSetup.StartServices();
			LuminusTestSetup.RunAndWait<UserTokenApplied>(m_lum, () => m_lum.Login());
			LuminusTestSetup.RunAndWait<StandardContentLoaded>(m_lum, () => m_lum.RequestStandardUserContent());
		}

		[TearDown]
		public void TearDown()
		{
			Luminus.Reset();
			m_server.Dispose();
		}

		[Test]
		public void APerkIsUpgradedOnTheServerOnlyWithItsPerkPoints()
		{
			// The perk panel unlocks the rank after the one owned; the second rank costs perk points.
			Perk perk = ServicesByType.GetService<IPerkInfoProvider>().AllItems.First(_perk => m_lum.GetResource(PerkUtils.GetPerkNameByRank(_perk.ID, 2)) != null);
			string rank = PerkUtils.GetPerkNameByRank(perk.ID, 2);
			BuyableContext buyable = m_lum.GetResource(rank).GetContext<BuyableContext>(ContextConsts.kTraitBuyable);
			LocalGameServer.Account account = m_server.GetAccount(m_lum.UserToken);
			account.State[PerkUtils.GetPerkNameByRank(perk.ID, 1)] = 1;
			foreach (string requirement in buyable.Requirements.GetResourceNames()) {
				account.State[requirement] = buyable.Requirements.GetResourceCount(requirement);
			}

			TransactionComplete refused = LuminusTestSetup.RunAndWait<TransactionComplete>(m_lum, () => ZENLALIALumHelper.Instance.UnlockResource(rank));
			account.State["perk_points"] = buyable.Cost.GetResourceCount("perk_points");
			TransactionComplete accepted = LuminusTestSetup.RunAndWait<TransactionComplete>(m_lum, () => ZENLALIALumHelper.Instance.UnlockResource(rank));

			Assert.IsFalse(refused.Success);
			Assert.IsTrue(accepted.Success);
			Assert.AreEqual(2, ServicesByType.GetService<IPerkStateProvider>().GetOwnedPerkRank(perk.ID));
			Assert.AreEqual(0, m_lum.GetResourceCount("perk_points"));
		}

		[Test]
		public void AMetricMigrationEndsOnTheOutcomeOfItsOwnUpdate()
		{
			// Another metric's update is queued first.
			MetricMigration migration = new MetricMigration("first", MetricModifyAction.REPLACE, "first_version", "2.0.1");

			ZENLALIALumHelper.Instance.UpdateMetric(MetricModifyAction.REPLACE, "other", "1");
			LuminusTestSetup.RunAndWait<MigrationEnded>(migration, () => migration.Run());

			Assert.IsTrue(migration.Success);
			Assert.AreEqual("2.0.1", m_lum.GameMetricsMgr.GetMetric("first_version", string.Empty));
		}
	}
}
