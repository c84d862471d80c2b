/*
 * Each test starts an offline Luminus with the game's config and sets how many daily boosts the
 * metrics count as played. It then starts the services and reads the sessions from the
 * IDailyBoostGenerator they register. The played count selects which scripted session is returned,
 * and the server var replaces the scripted list. Once the scripted sessions are used up, the day's
 * pick must be distinct games and must come back the same after the core utils are set up again.
 */
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Brimenex.ConnectionMode;
using Brimenex.Core;
using ValleRia.Application;
using ZENLALIA.Content;

namespace ZENLALIA.Tests.Game
{
	/// <summary>
	/// The daily boost's games, from the IDailyBoostGenerator that the start registers
	/// (ServicesSetup: scripted first sessions, then the day's own pick).
	/// </summary>
	[TestFixture]
	public class DailyBoostTests
	{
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

		private static IDailyBoostGenerator StartGenerator()
		{
			GameTestSetup.StartServices();
			return ServicesByType.GetService<IDailyBoostGenerator>();
		}

		private void SetDailyBoostsPlayed(int _count)
		{
			// The tests call this before StartGenerator.
			m_lum.GameMetricsMgr.AddMetric<int>(GameScoreConsts.GetTotalSessionsID(PlaySessionMode.DailyBoost), _count);
		}

		[Test]
		public void ANewPlayersFirstDailyBoostIsTheFirstScriptedSession()
		{
			IList<string> games = StartGenerator().GetSessionGames(4);

			CollectionAssert.AreEqual(new[] { "SpeedMatch", "ChaseTheNumbers", "Anagram", "Directions" }, games);
		}

		[Test]
		public void EachPlayedDailyBoostMovesOnToTheNextScriptedSession()
		{
			// With two played, the third scripted session is expected.
			SetDailyBoostsPlayed(2);

			IList<string> games = StartGenerator().GetSessionGames(4);

			CollectionAssert.AreEqual(new[] { "LabelIt", "LogicTiles", "Sculpt", "Solo" }, games);
		}

		[Test]
		public void TheServersInitialSessionsReplaceTheScriptedOnes()
		{
			// Sessions are split by "|" and games by ",". With one played, the second session,
			// LabelIt, Anagram and Directions, is returned.
			m_lum.RuntimeEnvMgr.AddVar("daily_boost_initial_sessions", "Solo,Sculpt,TopView|LabelIt,Anagram,Directions");
			SetDailyBoostsPlayed(1);

			IList<string> games = StartGenerator().GetSessionGames(3);

			CollectionAssert.AreEqual(new[] { "LabelIt", "Anagram", "Directions" }, games);
		}

		[Test]
		public void AfterTheScriptedSessionsTheDaysPickIsDistinctGamesAndStaysAllDay()
		{
			SetDailyBoostsPlayed(4);
			IDailyBoostGenerator generator = StartGenerator();

			IList<string> games = generator.GetSessionGames(4);

			Assert.AreEqual(4, games.Count);
			Assert.AreEqual(4, games.Distinct().Count());
			// The core utils are set up again between the two calls, and the pick must not change.
			ServicesSetup.SetupCoreUtils();
			CollectionAssert.AreEqual(games, generator.GetSessionGames(4));
		}
	}
}
