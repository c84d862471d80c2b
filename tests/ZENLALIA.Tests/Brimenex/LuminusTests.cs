/*
 * Each test drives a fresh Luminus through LuminusTestSetup, either offline with the hat catalogue
 * and coins put straight into the local managers, or online against a LocalGameServer that holds
 * the same catalogue as JSON and runs a BuyRule over its own copy. Commands and logins go through
 * ExecuteCommand or Login, and RunAndWait ticks the test tick agent until the matching event
 * arrives. The assertions compare the event's outcome with the client's resource cache, the
 * bought-with-virtual-currency metric and, online, the server account. TearDown resets the shared
 * instance and disposes any server, so each test must store its server in m_server.
 */
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using GameServer;
using Brimenex.Authentication;
using Brimenex.Commands;
using Brimenex.ConnectionMode;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Events.Public;
using Brimenex.Resources;
using Brimenex.Servercomm;
using Brimenex.State;
using Brimenex.GameMetrics;
using Brimenex.Content.Core.Rules;
using Newtonsoft.Json.Linq;

namespace ZENLALIA.Tests.Backend
{
	/// <summary>
	/// The backend client through Luminus, as the game calls it: offline against the local rules,
	/// online against the game server stand-in.
	/// </summary>
	[TestFixture]
	public class LuminusTests
	{
		/// <summary>
		/// The buy rule is expected to raise this metric. It reads 1 after one purchase and 0 after
		/// a refused one.
		/// </summary>
		private const string kBoughtMetric = "brimenex_resources_bought_with_virtual_currency";

		/// <summary>
		/// Only the online tests set this. TearDown disposes it and clears it, so the next test
		/// starts with no server.
		/// </summary>
		private LocalGameServer m_server;

		[TearDown]
		public void TearDown()
		{
			// This runs even when no server was started, so the offline tests also leave no shared
			// instance behind.
			Luminus.Reset();
			if (m_server != null) {
				m_server.Dispose();
				m_server = null;
			}
		}

		/// <summary>
		/// A hat that costs 10 coins, bought with the core "buy" rule.
		/// </summary>
		private static void AddHatToCatalogue(ResourceMgr _catalogue)
		{
			GameResource hat = new GameResource("Hat", 1);
			// The cost snip comes first and the worth snip second, matching "cost" and "worth" in
			// HatCatalogueJson. With 15 coins a purchase leaves 5; with 5 coins it is refused.
			hat.AddContext(new BuyableContext(new ResourceSnip("coins", 10), new ResourceSnip("Hat", 1)));
			_catalogue.AddResource(hat);
			_catalogue.AddResource(new GameResource("coins", 1));
		}

		/// <summary>
		/// The same catalogue as the server sends it.
		/// </summary>
		private static JArray HatCatalogueJson()
		{
			// This must describe the same items as AddHatToCatalogue, or the online tests could
			// not expect the same numbers as the offline ones.
			return JArray.Parse("[{\"name\": \"Hat\", \"version\": 1, \"traits\": [\"buyable\"], \"context\": {\"buyable\": {\"cost\": {\"coins\": 10}, \"worth\": {\"Hat\": 1}}}},"
				+ " {\"name\": \"coins\", \"version\": 1, \"traits\": [\"consumable\"]}]");
		}

		private static BasicCommand Buy(string _resource)
		{
			// The rule name "buy" picks the rule: the local rule offline, or m_server.Rules["buy"]
			// online. The list names the resource being bought.
			return new BasicCommand("execute_transaction", new TransactionParams("buy", new List<string>() { _resource }, new Dictionary<string, string>()));
		}

		private static TransactionComplete RunTransaction(Luminus _lum, BasicCommand _command)
		{
			// RunAndWait registers its listener before it executes the command, so a
			// TransactionComplete that is dispatched at once is not missed.
			return LuminusTestSetup.RunAndWait<TransactionComplete>(_lum, () => _lum.ExecuteCommand(_command));
		}

		private Luminus SetUpOffline(int _coins)
		{
			// Offline mode is fixed by the connection_mode container that LuminusTestSetup adds. A
			// new writable path keeps stored state from carrying over between tests.
			Luminus lum = LuminusTestSetup.SetUp("http://127.0.0.1:9/", AbstractConnectionMode.Mode.Offline, LuminusTestSetup.NewWritablePath());
			AddHatToCatalogue(lum.ResourceMgr);
			// With no server to load coins from, the count is set directly in the local user
			// state.
			lum.UserStateMgr.SetResourceCount("coins", _coins);
			return lum;
		}

		/// <summary>
		/// The game server stand-in, a player with the given coins and Luminus logged in as that player.
		/// </summary>
		private Luminus SetUpOnline(int _coins)
		{
			m_server = new LocalGameServer();
			m_server.Resources = HatCatalogueJson();
			ResourceMgr serverCatalogue = new ResourceMgr();
			AddHatToCatalogue(serverCatalogue);
			// The server runs the same BuyRule over its own catalogue, so the online outcomes
			// match the offline ones.
			m_server.Rules["buy"] = ServerRules.From(new BuyRule(serverCatalogue, new RuntimeEnvMgr(), new MetricModifyHelper()));
			Luminus lum = LuminusTestSetup.SetUp(m_server.Url, AbstractConnectionMode.Mode.Online, LuminusTestSetup.NewWritablePath());
			// The account is keyed by the token, so the login has to come before GetAccount.
			LuminusTestSetup.RunAndWait<UserTokenApplied>(lum, () => lum.Login());
			// Coins are set on the server before the content load, so the load brings 15 into the
			// cache; the online transaction test checks this.
			m_server.GetAccount(lum.UserToken).State["coins"] = _coins;
			LuminusTestSetup.RunAndWait<StandardContentLoaded>(lum, () => lum.RequestStandardUserContent());
			return lum;
		}

		[Test]
		public void OfflineTransactionChangesResourcesAndMetricsByItsRule()
		{
			Luminus lum = SetUpOffline(15);

			TransactionComplete complete = RunTransaction(lum, Buy("Hat"));

			Assert.IsTrue(complete.Success);
			Assert.IsTrue(lum.UserHasResource("Hat"));
			// 15 coins minus the hat's cost of 10 leaves 5.
			Assert.AreEqual(5, lum.GetResourceCount("coins"));
			Assert.AreEqual(1, lum.GameMetricsMgr.GetMetric<int>(kBoughtMetric, 0));
		}

		[Test]
		public void OfflineRefusedTransactionLeavesStateAndMetrics()
		{
			// 5 coins is less than the cost of 10, so the buy is refused.
			Luminus lum = SetUpOffline(5);

			TransactionComplete complete = RunTransaction(lum, Buy("Hat"));

			Assert.IsFalse(complete.Success);
			Assert.IsFalse(lum.UserHasResource("Hat"));
			Assert.AreEqual(5, lum.GetResourceCount("coins"));
			Assert.AreEqual(0, lum.GameMetricsMgr.GetMetric<int>(kBoughtMetric, 0));
		}

		[Test]
		public void OfflineRuleWithoutExecutorIsNotSupported()
		{
			Luminus lum = SetUpOffline(15);

			TransactionComplete complete = RunTransaction(lum, new BasicCommand("execute_transaction",
				new TransactionParams("no_such_rule", new List<string>(), new Dictionary<string, string>())));

			Assert.IsFalse(complete.Success);
			// A rule with no local executor gives NOT_SUPPORTED_OFFLINE, not an ordinary rule
			// failure.
			Assert.AreEqual(ServerResponseStatus.NOT_SUPPORTED_OFFLINE, complete.Results.Result.status);
		}

		[Test]
		public void UnknownCommandIsDroppedAndTheQueueGoesOn()
		{
			Luminus lum = SetUpOffline(15);

			// This is not awaited. The buy that follows still succeeds, which shows the unknown
			// command did not block the queue.
			lum.ExecuteCommand(new BasicCommand("no_such_command"));
			TransactionComplete complete = RunTransaction(lum, Buy("Hat"));

			Assert.IsTrue(complete.Success);
		}

		[Test]
		public void OnlineLoginGivesTheServersUserToken()
		{
			Luminus lum = SetUpOnline(0);

			Assert.IsNotEmpty(lum.UserToken);
			Assert.IsNotNull(m_server.GetAccount(lum.UserToken));
			// While a user is logged in, UserTokenOrLastUsed is the current token.
			Assert.AreEqual(lum.UserToken, lum.UserTokenOrLastUsed);
		}

		[Test]
		public void OfflineStartKeepsTheLastUsersToken()
		{
			string path = LuminusTestSetup.NewWritablePath();
			m_server = new LocalGameServer();
			Luminus lum = LuminusTestSetup.SetUp(m_server.Url, AbstractConnectionMode.Mode.Online, path);
			string token = LuminusTestSetup.RunAndWait<UserTokenApplied>(lum, () => lum.Login()).Token.UniqueId;

			// The same path lets the offline instance read what the online login stored.
			lum = LuminusTestSetup.SetUp(m_server.Url, AbstractConnectionMode.Mode.Offline, path);
			lum.Login();

			// Offline login yields an empty token, but the last used token is kept.
			Assert.AreEqual(string.Empty, lum.UserToken);
			Assert.AreEqual(token, lum.UserTokenOrLastUsed);
		}

		[Test]
		public void OnlineTransactionRunsOnTheServerAndUpdatesTheCache()
		{
			Luminus lum = SetUpOnline(15);
			Assert.AreEqual(15, lum.GetResourceCount("coins"));

			TransactionComplete complete = RunTransaction(lum, Buy("Hat"));

			Assert.IsTrue(complete.Success);
			Assert.IsTrue(lum.UserHasResource("Hat"));
			Assert.AreEqual(5, lum.GetResourceCount("coins"));
			Assert.AreEqual(1, lum.GameMetricsMgr.GetMetric<int>(kBoughtMetric, 0));
			// The server account dropped to 5 as well, so the purchase ran on the server and the
			// cache mirrors it.
			Assert.AreEqual(5, m_server.GetAccount(lum.UserToken).State["coins"]);
		}

		[Test]
		public void OnlineRefusedTransactionLeavesTheCache()
		{
			Luminus lum = SetUpOnline(5);

			TransactionComplete complete = RunTransaction(lum, Buy("Hat"));

			Assert.IsFalse(complete.Success);
			// The refusal comes from the server's rule as FAIL, unlike the offline
			// NOT_SUPPORTED_OFFLINE.
			Assert.AreEqual(ServerResponseStatus.FAIL, complete.Results.Result.status);
			Assert.AreEqual(5, lum.GetResourceCount("coins"));
			Assert.IsFalse(lum.UserHasResource("Hat"));
		}

		[Test]
		public void LeaderboardRankingsComeFromTheServersMetrics()
		{
			Luminus lum = SetUpOnline(0);
			m_server.CreateAccount().Metrics["memory_score"] = 100;
			m_server.CreateAccount().Metrics["memory_score"] = 300;
			// The test waits for MetricsUpdated so that the server holds this player's 200 before
			// the rankings are asked for.
			LuminusTestSetup.RunAndWait<MetricsUpdated>(lum, () => lum.ExecuteCommand(
				new BasicCommand("update_user_metric", new MetricStateParams(MetricModifyAction.REPLACE_GT, "memory_score", "200"))));

			// Ranking events come from LeaderboardsMgr as the dispatcher, not from Luminus.
			RankingsReceived received = LuminusTestSetup.RunAndWait<RankingsReceived>(lum.LeaderboardsMgr,
				() => lum.LeaderboardsMgr.RequestRankings(new List<string>() { "memory_score" }));

			Assert.AreEqual(1, received.Rankings.Rankings.Count);
			Assert.AreEqual(200f, lum.LeaderboardsMgr.GetRanking("memory_score").Score);
			// With the other scores at 100 and 300, a score of 200 ranks 2nd of 3.
			Assert.AreEqual(2, lum.LeaderboardsMgr.GetRanking("memory_score").Rank);
			Assert.AreEqual(3, lum.LeaderboardsMgr.GetRanking("memory_score").TotalScores);
		}

		/// <summary>
		/// A game's results wait for the ranking of its score: a score close to a stored ranking is answered by that
		/// ranking, without asking the server again.
		/// </summary>
		[Test]
		public void ANewScoreCloseToAStoredRankingIsAnsweredByIt()
		{
			Luminus lum = SetUpOnline(0);
			m_server.CreateAccount().Metrics["memory_score"] = 300;
			LuminusTestSetup.RunAndWait<RankingsReceived>(lum.LeaderboardsMgr, () => lum.LeaderboardsMgr.RequestRankings("memory_score", 200f));
			// This counts the leaderboard requests so far, so the next step can show that no new
			// one was sent.
			int asked = m_server.Requests.Count(_request => _request.Contains("leaderboards/"));

			RankingsReceived again = LuminusTestSetup.RunAndWait<RankingsReceived>(lum.LeaderboardsMgr, () => lum.LeaderboardsMgr.RequestRankings("memory_score", 201f));

			// The answer still carries 200, the stored ranking, not the new score of 201.
			Assert.AreEqual(200f, again.Rankings.Rankings.Single().Score);
			Assert.AreEqual(asked, m_server.Requests.Count(_request => _request.Contains("leaderboards/")));
		}

		[Test]
		public void UnreachableServerSwitchesToOfflineAndTheTransactionRunsByTheLocalRule()
		{
			Luminus lum = SetUpOnline(15);
			// The server goes away after login, so the next request cannot reach it.
			m_server.Dispose();

			// The predicate skips any unsuccessful TransactionComplete, so the wait ends only on
			// the successful local run.
			TransactionComplete complete = LuminusTestSetup.RunAndWait<TransactionComplete>(lum, () => lum.ExecuteCommand(Buy("Hat")), _ev => _ev.Success);

			Assert.AreEqual(AbstractConnectionMode.Mode.Offline, lum.ConnectionMode);
			Assert.IsTrue(complete.Success);
			// The 15 coins loaded online drop to 5 under the local rule.
			Assert.AreEqual(5, lum.GetResourceCount("coins"));
		}

		[Test]
		public void TransactionRunOfflineIsReplayedOnTheServerAfterTheNextLogin()
		{
			string path = LuminusTestSetup.NewWritablePath();
			Luminus lum = LuminusTestSetup.SetUp("http://127.0.0.1:9/", AbstractConnectionMode.Mode.Offline, path);
			AddHatToCatalogue(lum.ResourceMgr);
			lum.UserStateMgr.SetResourceCount("coins", 15);
			Assert.IsTrue(RunTransaction(lum, Buy("Hat")).Success);

			m_server = new LocalGameServer();
			// This rule ignores coins and only sets Hat to 1, so a replay shows up in the new
			// account's state.
			m_server.Rules["buy"] = (_rule, _resources, _parameters, _account) => {
				_account.State["Hat"] = 1;
				return true;
			};
			lum = LuminusTestSetup.SetUp(m_server.Url, AbstractConnectionMode.Mode.Online, path);
			Sync end = LuminusTestSetup.RunAndWait<Sync>(lum, () => lum.Login(), _ev => _ev.SyncType == Sync.Type.End);

			// Completed is 1: the one transaction stored offline was replayed.
			Assert.AreEqual(1, end.Completed);
			Assert.AreEqual(1, m_server.GetAccount(lum.UserToken).State["Hat"]);
		}

		[Test]
		public void LoginWithAuthMethodSwitchesToThatAccountUntilLogout()
		{
			Luminus lum = SetUpOnline(0);
			string deviceToken = lum.UserToken;
			// This lets the server accept the facebook login for fb-1 without verifying it.
			m_server.LetAuthLoginThroughForTests("facebook", "fb-1");

			UserTokenApplied applied = LuminusTestSetup.RunAndWait<UserTokenApplied>(lum,
				() => lum.LoginWithAuthMethod(new AuthMethodInfo("facebook", "fb-1")));

			Assert.IsTrue(applied.UserSwitched);
			Assert.AreNotEqual(deviceToken, lum.UserToken);
			Assert.AreEqual("fb-1", lum.GetActiveAuthMethodInfo("facebook").UUID);

			lum.Logout("facebook");

			Assert.IsFalse(lum.IsAuthMethodActive("facebook"));
			// After logout the method is no longer active, but it is still listed among the past
			// methods.
			Assert.IsTrue(lum.GetPastAuthMethods().Any(_info => _info.Method == "facebook"));
		}

		[Test]
		public void LoginWithAnAuthMethodTheServerCannotVerifyFailsAndLeavesItInactive()
		{
			Luminus lum = SetUpOnline(0);
			string deviceToken = lum.UserToken;

			// No login was let through for this method, so the server cannot verify it and the
			// token is not updated.
			UserTokenHandled handled = LuminusTestSetup.RunAndWait<UserTokenHandled>(lum,
				() => lum.LoginWithAuthMethod(new AuthMethodInfo("facebook", "fb-1")));

			Assert.IsFalse(handled.ShouldUpdateToken);
			Assert.AreEqual(deviceToken, lum.UserToken);
			Assert.IsFalse(lum.IsAuthMethodActive("facebook"));
		}
	}
}
