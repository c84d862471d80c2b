/*
 * Runs the game_score and play_game rules offline through ZENLALIALumHelper and checks the tokens,
 * metrics and history they leave behind. SetUp starts Luminus first, then the services, and then
 * registers the tokens and xp resources and the token vars that every worked sum below depends on.
 * Each test builds its parameters with Session and AddGame and passes them to Run, which waits for
 * TransactionComplete. Per-minigame metrics are read through Metric. TearDown resets Luminus, so
 * no counts carry over between tests.
 */
using System.Collections.Generic;
using NUnit.Framework;
using Brimenex.ConnectionMode;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.ExpiringAccess;
using Brimenex.Resources;
using ValleRia.Application;
using ZENLALIA.Content;
using ZENLALIA.Tests.Backend;

namespace ZENLALIA.Tests.Game
{
	/// <summary>
	/// The "game_score" rule (ZENLALIAGameScoreRule) as ZENLALIAConfig registers it in Luminus,
	/// run offline with the result parameters the game sends at the end of a minigame.
	/// </summary>
	[TestFixture]
	public class ScoreRuleTests
	{
		/// <summary>
		/// A new instance for each test; every assertion reads counts and metrics from it.
		/// </summary>
		private Luminus m_lum;

		[SetUp]
		public void SetUp()
		{
			m_lum = GameTestSetup.StartLuminus("http://127.0.0.1:9/", AbstractConnectionMode.Mode.Offline);
			GameTestSetup.StartServices();
			m_lum.ResourceMgr.AddResource(new GameResource("tokens", 1));
			m_lum.ResourceMgr.AddResource(new GameResource("xp", 1));
			// The 9, 10 and 6 here are the per-game, flawless and first-star amounts behind the
			// token totals asserted below. Changing any of them changes those totals.
			m_lum.RuntimeEnvMgr.AddVar("tokens_per_minigame", "9");
			m_lum.RuntimeEnvMgr.AddVar("tokens_flawless", "10");
			m_lum.RuntimeEnvMgr.AddVar("tokens_bonus1", "6");
		}

		[TearDown]
		public void TearDown()
		{
			Luminus.Reset();
		}

		/// <summary>
		/// The keys of one game's result as MinigameResourceHelper builds them; _index -1 gives the
		/// keys of a single-game session.
		/// </summary>
		private static void AddGame(Dictionary<string, string> _params, int _index, string _minigame, bool _flawless, string _score)
		{
			// With _index 1 the keys become "mini_game_1", "score_1" and so on. A negative index
			// leaves them without a suffix.
			string suffix = _index < 0 ? string.Empty : "_" + _index;
			_params["mini_game" + suffix] = _minigame;
			// Every game gets the same fixed stats except for its minigame, flawless flag and
			// score, so differences in results come only from those three.
			_params["accuracy" + suffix] = "1.000";
			_params["flawless" + suffix] = _flawless ? "true" : "false";
			_params["score" + suffix] = _score;
			_params["hits" + suffix] = "12";
			_params["misses" + suffix] = "0";
			_params["bonus_level" + suffix] = "1.000";
			_params["bonus_level_unlimited" + suffix] = "1.000";
			_params["insane_rounds" + suffix] = "0";
			_params["duration" + suffix] = "60";
			_params["difficulty" + suffix] = "1";
			_params["longest_streak" + suffix] = "12";
			_params["reaction_factor" + suffix] = "0.000";
		}

		private static Dictionary<string, string> Session(PlaySessionMode _mode, int _totalGames)
		{
			// Holds the session keys only. total_games is written as given, whatever number of
			// games AddGame adds afterwards.
			return new Dictionary<string, string>() {
				{ "total_games", _totalGames.ToString() },
				{ "mode", ZENLALIAConsts.GetPlaySessionTypeName(_mode) },
				{ "insanity_mode", "normal" },
				{ "time_mode", "timed" }
			};
		}

		private TransactionComplete Run(Dictionary<string, string> _params)
		{
			// Blocks until the rule's TransactionComplete arrives, so counts read afterwards
			// include the rule's changes. A refused result also completes, with Success false.
			return LuminusTestSetup.RunAndWait<TransactionComplete>(m_lum, () => ZENLALIALumHelper.Instance.ExecuteGameScoreRule(_params));
		}

		private int Metric(string _format, string _minigame)
		{
			// Builds the metric name for the minigame from the format and reads it as an int,
			// giving 0 when it was never written.
			return m_lum.GameMetricsMgr.GetMetric<int>(ZENLALIARuleConsts.GetMiniGameSpecificMetric(_format, _minigame), 0);
		}

		[Test]
		public void APlayedGameGivesTheRulesTokensAndIsRecorded()
		{
			Dictionary<string, string> session = Session(PlaySessionMode.QuickGame, 1);
			AddGame(session, -1, "Directions", true, "1000");

			TransactionComplete complete = Run(session);

			Assert.IsTrue(complete.Success);
			// 9 for the game, 6 for its first star, 10 for playing it flawless.
			Assert.AreEqual(25, m_lum.GetResourceCount("tokens"));
			// One game raises both the session-wide counter and the counter for its minigame by
			// one.
			Assert.AreEqual(1, m_lum.GameMetricsMgr.GetMetric<int>(GameScoreConsts.kTotal_games, 0));
			Assert.AreEqual(1, Metric(GameScoreConsts.kTotal_games_by_minigame, "Directions"));
			Assert.AreEqual(1000, Metric(GameScoreConsts.kBest_score_by_minigame, "Directions"));
		}

		[Test]
		public void AGamesSkillRankIsKeptInThePlayersHistory()
		{
			Dictionary<string, string> session = Session(PlaySessionMode.QuickGame, 1);
			AddGame(session, -1, "Directions", true, "1000");

			Run(session);

			// Played at difficulty 1, Novice, and read back from the stored history as the profile's graphs read it.
			History.HistoryEntry day = ServicesByType.GetService<History.IHistoricalDataProvider>().PlayerHistory.Entries[0];
			Assert.AreEqual(SkillRank.Novice, day.MinigameEntries.GetMinigameEntry("Directions").DifficultySkillRank);
		}

		[Test]
		public void AWorkoutCountsEachGameAndAppliesTheWorkoutFactorToTheSession()
		{
			// Set before the run, so the rule reads a factor of 2 when it totals the workout.
			m_lum.RuntimeEnvMgr.AddVar(ZENLALIARuleConsts.kRuntimeVar_TokenCalc_workout_factor, "2.0");
			Dictionary<string, string> session = Session(PlaySessionMode.CustomWorkout, 2);
			AddGame(session, 0, "Directions", false, "500");
			AddGame(session, 1, "LabelIt", true, "700");

			TransactionComplete complete = Run(session);

			Assert.IsTrue(complete.Success);
			// (9 + 6) + (9 + 6 + 10) = 40 for the games, doubled for the workout.
			Assert.AreEqual(80, m_lum.GetResourceCount("tokens"));
			Assert.AreEqual(2, m_lum.GameMetricsMgr.GetMetric<int>(GameScoreConsts.kTotal_games, 0));
			Assert.AreEqual(700, Metric(GameScoreConsts.kBest_score_by_minigame, "LabelIt"));
		}

		[Test]
		public void EachSessionRecordsItsModesLastBestAndAverageScore()
		{
			Dictionary<string, string> first = Session(PlaySessionMode.CustomWorkout, 2);
			AddGame(first, 0, "Directions", false, "500");
			AddGame(first, 1, "LabelIt", true, "700");
			Dictionary<string, string> second = Session(PlaySessionMode.CustomWorkout, 1);
			AddGame(second, -1, "Directions", true, "600");

			string workout = ZENLALIAConsts.GetPlaySessionTypeName(PlaySessionMode.CustomWorkout);

			// The order matters. The last score is the second run's 600, while the first run's 500
			// + 700 = 1200 stays the best.
			Run(first);
			Run(second);

			// 1200, then 600: the best stays 1200 and the average is 900.
			Assert.AreEqual(600, Metric(GameScoreConsts.kLast_score_by_mode, workout));
			Assert.AreEqual(1200, Metric(GameScoreConsts.kBest_score_by_mode, workout));
			Assert.AreEqual(900, Metric(GameScoreConsts.kAvg_score_by_mode, workout));
		}

		[Test]
		public void DoubleTokensDoubleAGamesTokensUntilTheyEnd()
		{
			GameResource day = new GameResource("DoubleTokensDay", 1);
			day.AddContext(new ExpiringAccessContext(new List<string> { "double-tokens" }, 1f));
			m_lum.ResourceMgr.AddResource(day);
			OfflineExpiringAccessProviderActivator activator = ServicesByType.GetService<OfflineExpiringAccessProviderActivator>();
			Dictionary<string, string> session = Session(PlaySessionMode.QuickGame, 1);
			AddGame(session, -1, "Directions", true, "1000");
			// Activated before the first run, so only that run is paid double. It is deactivated
			// before the second run.
			activator.ActivateFeature("DoubleTokensDay");

			Run(session);
			activator.DeactivateFeature("DoubleTokensDay");
			int ticks = 0;
			// ticks++ > 0 is false on the first check and true on the next, so at least one tick
			// passes after deactivation before the second run.
			LuminusTestSetup.WaitUntil(() => ticks++ > 0, "a tick past the end");
			Run(session);

			// 25 doubled while they last, then 25.
			Assert.AreEqual(50 + 25, m_lum.GetResourceCount("tokens"));
		}

		[Test]
		public void AMalformedResultIsRefusedAndChangesNothing()
		{
			Dictionary<string, string> withoutScore = Session(PlaySessionMode.QuickGame, 1);
			AddGame(withoutScore, -1, "Directions", true, string.Empty);
			Dictionary<string, string> withoutGameCount = Session(PlaySessionMode.QuickGame, 1);
			AddGame(withoutGameCount, -1, "Directions", true, "1000");
			// The game itself is complete here; only the session's game count is missing.
			withoutGameCount.Remove("total_games");
			Dictionary<string, string> workoutWithoutFirstScore = Session(PlaySessionMode.CustomWorkout, 2);
			// Only the first game of the two has an empty score. A valid second game does not make
			// the run succeed.
			AddGame(workoutWithoutFirstScore, 0, "Directions", true, string.Empty);
			AddGame(workoutWithoutFirstScore, 1, "LabelIt", true, "700");

			Assert.IsFalse(Run(withoutScore).Success);
			Assert.IsFalse(Run(withoutGameCount).Success);
			Assert.IsFalse(Run(workoutWithoutFirstScore).Success);
			// After three refusals there are no tokens and no counted game, so a refused result
			// applies nothing.
			Assert.AreEqual(0, m_lum.GetResourceCount("tokens"));
			Assert.AreEqual(0, m_lum.GameMetricsMgr.GetMetric<int>(GameScoreConsts.kTotal_games, 0));
		}

		[Test]
		public void AGameWithoutAnyRightAnswerEarnsNoTokens()
		{
			Dictionary<string, string> session = Session(PlaySessionMode.QuickGame, 1);
			AddGame(session, -1, "Directions", true, "0");
			// Single-game keys have no suffix, so this overwrites the 12 hits that AddGame wrote.
			// The game is still counted but pays 0 tokens even though it is flagged flawless.
			session["hits"] = "0";

			TransactionComplete complete = Run(session);

			Assert.IsTrue(complete.Success);
			Assert.AreEqual(0, m_lum.GetResourceCount("tokens"));
			Assert.AreEqual(1, m_lum.GameMetricsMgr.GetMetric<int>(GameScoreConsts.kTotal_games, 0));
		}

		[Test]
		public void APlayIsCountedForItsOwnMinigame()
		{
			// The "play_game" rule, registered beside "game_score".
			LuminusTestSetup.RunAndWait<TransactionComplete>(m_lum, () => ZENLALIALumHelper.Instance.ExecutePlayGameRule("Directions"));
			LuminusTestSetup.RunAndWait<TransactionComplete>(m_lum, () => ZENLALIALumHelper.Instance.ExecutePlayGameRule("LabelIt"));

			// Two plays in total. Each minigame's counter, named as the minigame plus
			// "_total_plays", holds one.
			Assert.AreEqual(2, m_lum.GameMetricsMgr.GetMetric<int>(ZENLALIAPlayGameRule.kMetrics_total_plays, 0));
			Assert.AreEqual(1, m_lum.GameMetricsMgr.GetMetric<int>("Directions_total_plays", 0));
			Assert.AreEqual(1, m_lum.GameMetricsMgr.GetMetric<int>("LabelIt_total_plays", 0));
		}
	}
}
