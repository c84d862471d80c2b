/*
 * Runs an in-app purchase end to end against a fresh LocalGameServer: SetUp logs the game in
 * online, registers a pack resource whose IAP context pays 100 tokens, installs the app store with
 * on-disk purchase history, and enables IAPs on a StoreClient. One test leaves the purchase unpaid
 * and expects IAPFailure with no tokens and no server transaction. The other installs a buy_iap
 * rule on the server, marks the next purchase as paid, and expects IAPSuccess with the 100 tokens
 * on the client.
 */
using System.IO;
using System.Linq;
using NUnit.Framework;
using GameServer;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Resources;
using UnityEngine;
using ValleRia.AppStores;
using ValleRia.Core;
using ValleRia.IO;
using ZENLALIA.Store;
using ZENLALIA.Tests.Backend;

namespace ZENLALIA.Tests.Game
{
	/// <summary>
	/// An in-app purchase through the shop's StoreClient and the app store the start sets
	/// (UniBillStore over the billing stand-in), with the game logged in online.
	/// </summary>
	[TestFixture]
	public class StoreTests
	{
		private const string kProductID = "com.zenlalia.tokens100";
		private const string kPack = "Tokens100";

		private LocalGameServer m_server;
		private Luminus m_lum;
		private StoreClient m_client;

		[SetUp]
		public void SetUp()
		{
			m_server = new LocalGameServer();
			m_lum = GameTestSetup.StartOnline(m_server);
			GameTestSetup.StartServices();
			GameResource pack = new GameResource(kPack, 1);
			// The IAP context ties the store product ID to the pack, so both the failure and the
			// success events name kPack as their resource.
			pack.AddContext(new IAPContext(kProductID, new ResourceCollection("tokens", 100)));
			m_lum.ResourceMgr.AddResource(pack);
			// The tokens resource is registered so its count can be read; the unpaid test expects
			// it to stay 0.
			m_lum.ResourceMgr.AddResource(new GameResource("tokens", 1));

			// Purchase history goes under a path from NewWritablePath, split into successful and
			// delivered storage.
			string history = LuminusTestSetup.NewWritablePath();
			SW.SetAppStore(new UniBillStore(
				StandardPurchaseHistoryStorageFactory.CreateStorage(new FixedPathProvider(Path.Combine(history, "successful")), new FixedPathProvider(Path.Combine(history, "delivered"))),
				new NothingOwnedProductOwnershipProvider()));
			m_client = new StoreClient(StoreActionProviderFactory.GetSettingsStoreProvider(new GameObject("shop")), new SimpleStoreIAPPolicy(true, true), null);
			m_client.EnableIAPs();
		}

		[TearDown]
		public void TearDown()
		{
			m_client.Destroy();
			Luminus.Reset();
			m_server.Dispose();
		}

		[Test]
		public void APurchaseTheBillingDoesNotPayForFailsAndGivesNothing()
		{
			// Nothing marks this purchase as paid, so the client raises IAPFailure.
			IAPFailure failure = LuminusTestSetup.RunAndWait<IAPFailure>(m_client, () => m_client.BuyIAP(new Product(true, kProductID, 0.99f)));

			Assert.AreEqual(kPack, failure.ResourceID);
			Assert.AreEqual(0, m_lum.GetResourceCount("tokens"));
			// No transaction reached the server's account.
			Assert.AreEqual(0, m_server.GetAccount(m_lum.UserToken).Transactions);
		}

		[Test]
		public void APaidPurchaseIsDeliveredByTheServersRule()
		{
			// The rule refuses any request whose first resource is not the pack; TryGetValue
			// leaves tokens at 0 when the account has none, so a first purchase gives 0 + 100 =
			// 100.
			m_server.Rules["buy_iap"] = (_rule, _resources, _parameters, _account) => {
				if (_resources.FirstOrDefault() != kPack) {
					return false;
				}
				int tokens;
				_account.State.TryGetValue("tokens", out tokens);
				_account.State["tokens"] = tokens + 100;
				return true;
			};
			// Must come before BuyIAP so that this purchase is the one paid.
			Unibiller.SetNextPurchaseAsPaidForTests(kProductID);

			IAPSuccess success = LuminusTestSetup.RunAndWait<IAPSuccess>(m_client, () => m_client.BuyIAP(new Product(true, kProductID, 0.99f)));

			Assert.AreEqual(kPack, success.ResourceID);
			Assert.AreEqual(100, m_lum.GetResourceCount("tokens"));
		}
	}
}
