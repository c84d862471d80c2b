/*
 * Checks the level score, the star and session bonuses, and the session's most important result
 * for one minigame. Play is set at the Beginner rank with skill-based difficulty. SetUp takes both
 * the config and the vars from one DifficultyConfigFactory, so GameStats, ScoreCalculator and
 * BonusCalculator all read the same tuning. Stars are reached by feeding won levels into
 * GameStats, and bonuses are picked out of the calculators' lists by type. The last test swaps the
 * registered session info for a proxy and restores the old one afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using NUnit.Framework;
using ValleRia.Application;
using ZENLALIA.Events;
using ZENLALIA.Tests.Minigames;

namespace ZENLALIA.Tests.Globals
{
	/// <summary>
	/// A play session's score and rewards as MiniGame joins them: GameStats counts the answers,
	/// ScoreCalculator scores each level and BonusCalculator pays the star and session bonuses, all
	/// tuned by the game's vars for one minigame; and what the session's results make most of.
	/// </summary>
	[TestFixture]
	public class SessionRewardTests
	{
		private const string GAME = "Anagram";

		private IDifficultyConfig m_config;
		private IGameCoreVarProvider m_vars;

		[SetUp]
		public void SetUp()
		{
			MinigameTestSetup.Start();
			DifficultyConfigFactory factory = new DifficultyConfigFactory(GAME, ServicesByType.GetService<ISkillRankDifficultyPercentProvider>());
			m_config = factory.CreateConfig(PlayDifficultyType.SkillBased, SkillRank.Beginner);
			m_vars = factory.CoreVarProvider;
		}

		private GameStats NewStats()
		{
			// Each call gives a new GameStats, so each test starts with no answers counted. All of
			// them use the AllStarsAnyRank insane policy.
			return new GameStats(GAME, m_config, m_vars, InsaneActivationPolicyType.AllStarsAnyRank);
		}

		private ScoreCalcParams NewScoreParams()
		{
			// As MiniGame sets them up, at a level of difficulty 1.
			return new ScoreCalcParams()
			{
				levelDifficulty = 1f,
				perfectSpeedFactor = m_vars.PerfectSpeedFactor,
				speedMultiplier = m_vars.SpeedMultiplier,
				minScore = m_vars.MinimumScore,
				avgPenaltyReactionFactor = m_vars.PenaltyReactionFactor
			};
		}

		private static void WinUntilStars(GameStats _stats, int _stars)
		{
			// Stops at the requested star count or after 100 wins, then asserts the exact count.
			// Vars that never reach the stars fail here instead of looping.
			for (int i = 0; i < 100 && _stats.StarsComplete < _stars; i++)
			{
				_stats.HandleLevelWon();
			}
			Assert.AreEqual(_stars, _stats.StarsComplete);
		}

		private static BonusParams Find(IList<BonusParams> _bonuses, BonusType _type)
		{
			// Returns null when no bonus of that type was paid; the tests use this to check that a
			// bonus is absent.
			return _bonuses.FirstOrDefault(_bonus => _bonus.Type == _type);
		}

		[Test]
		public void AWonLevelScoresMoreTheFasterItIsAnswered()
		{
			ScoreCalculator calculator = new ScoreCalculator(GAME, m_config, m_vars);
			GameStats stats = NewStats();

			// Same level and same stats; only the answer time differs. 0.5 s must outscore 30 s,
			// and even 30 s must score above zero.
			int fast = calculator.CalculateLevelScore(LevelResult.Won, TimeSpan.FromSeconds(0.5), NewScoreParams(), 2, stats);
			int slow = calculator.CalculateLevelScore(LevelResult.Won, TimeSpan.FromSeconds(30), NewScoreParams(), 2, stats);

			Assert.Greater(slow, 0);
			Assert.Greater(fast, slow);
		}

		[Test]
		public void AWonLevelScoresTheSameOnAPhoneThatWritesDecimalsWithAComma()
		{
			ScoreCalculator calculator = new ScoreCalculator(GAME, m_config, m_vars);
			int score = calculator.CalculateLevelScore(LevelResult.Won, TimeSpan.FromSeconds(3), NewScoreParams(), 2, NewStats());

			CultureInfo culture = CultureInfo.CurrentCulture;
			// de-DE writes 1.5 as "1,5", and the score must not change with the culture. The
			// finally block restores the previous culture for later tests.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Assert.AreEqual(score, calculator.CalculateLevelScore(LevelResult.Won, TimeSpan.FromSeconds(3), NewScoreParams(), 2, NewStats()));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Test]
		public void ALostLevelCostsPointsOnlyWhenItOfferedChoices()
		{
			ScoreCalculator calculator = new ScoreCalculator(GAME, m_config, m_vars);
			GameStats stats = NewStats();

			// With 2 as the fourth argument a lost level scores below zero; with 0 it scores
			// exactly 0.
			Assert.Less(calculator.CalculateLevelScore(LevelResult.Lost, TimeSpan.FromSeconds(3), NewScoreParams(), 2, stats), 0);
			Assert.AreEqual(0, calculator.CalculateLevelScore(LevelResult.Lost, TimeSpan.FromSeconds(3), NewScoreParams(), 0, stats));
		}

		[Test]
		public void EachStarIsRewardedOnceUntilTheCalculatorIsReset()
		{
			BonusCalculator calculator = new BonusCalculator(m_vars, TimeMode.Timed);
			GameStats stats = NewStats();
			WinUntilStars(stats, 1);

			BonusParams star = Find(calculator.CalculateLevelBonus(stats), BonusType.FullStar);
			Assert.IsNotNull(star);
			Assert.AreEqual(m_vars.StarBonuses[0].Bonus.Reward.ScoreBonus, star.Reward.ScoreBonus);
			// A second call on the same stats finds no FullStar because the star was already paid.
			// Reset makes it payable again.
			Assert.IsNull(Find(calculator.CalculateLevelBonus(stats), BonusType.FullStar));

			calculator.Reset();
			Assert.IsNotNull(Find(calculator.CalculateLevelBonus(stats), BonusType.FullStar));
		}

		[Test]
		public void ATimedGameKeepsTheStarTimeBonusAndAnUntimedOneDropsIt()
		{
			GameStats stats = NewStats();
			WinUntilStars(stats, 1);
			TimeSpan starTime = m_vars.StarBonuses[0].Bonus.Reward.TimeBonus;
			Assert.Greater(starTime, TimeSpan.Zero);

			BonusParams timed = Find(new BonusCalculator(m_vars, TimeMode.Timed).CalculateLevelBonus(stats), BonusType.FullStar);
			Assert.AreEqual(starTime, timed.Reward.TimeBonus);
			// In a timed game the star bonus carries the var's time and no extra moves. In an
			// untimed game its time is zero.
			Assert.AreEqual(0, timed.Reward.MovesBonus);

			BonusParams untimed = Find(new BonusCalculator(m_vars, TimeMode.Untimed).CalculateLevelBonus(stats), BonusType.FullStar);
			Assert.AreEqual(TimeSpan.Zero, untimed.Reward.TimeBonus);
		}

		[Test]
		public void OnlyAFlawlessSessionEarnsTheFlawlessBonus()
		{
			BonusCalculator calculator = new BonusCalculator(m_vars, TimeMode.Timed);
			GameStats stats = NewStats();
			// Reaching the minimum stars with no wrong answer makes the stats flawless. A later
			// lost level removes the flawless bonus, but the streak bonus is still paid.
			WinUntilStars(stats, m_vars.MinStarsForFlawless);
			Assert.IsTrue(stats.Flawless, "the minimum stars with no wrong answer");
			WinUntilStars(stats, 2);
			stats.UpdateScore(500);

			BonusParams flawless = Find(calculator.CalculateSessionBonus(stats, PlaySessionMode.QuickGame), BonusType.SessionFlawless);
			Assert.IsNotNull(flawless);
			Assert.Greater(flawless.Reward.ScoreBonus, 0);

			stats.HandleLevelLost();
			IList<BonusParams> bonuses = calculator.CalculateSessionBonus(stats, PlaySessionMode.QuickGame);
			Assert.IsNull(Find(bonuses, BonusType.SessionFlawless));
			Assert.IsNotNull(Find(bonuses, BonusType.SessionStreak));
		}

		/// <summary>
		/// The running session as the results read it: its difficulty and its metrics.
		/// </summary>
		public class SessionInfo : DispatchProxy
		{
			public IDifficultyConfig Config;

			protected override object Invoke(MethodInfo _method, object[] _args)
			{
				// Property reads on the proxy arrive as calls to their getters. DifficultyConfig
				// returns Config, Metrics returns the current Luminus metrics manager, and any
				// other member returns null.
				return _method.Name == "get_DifficultyConfig" ? Config
					: _method.Name == "get_Metrics" ? (object)Brimenex.Core.Luminus.Instance.GameMetricsMgr : null;
			}
		}

		[Test]
		public void ASessionWhoseEveryGameWentInsaneSaysSo()
		{
			// Kept so the finally block can register it again once the proxy is removed.
			IPlaySessionInfoProvider running = ServicesByType.GetService<IPlaySessionInfoProvider>();
			IPlaySessionInfoProvider session = DispatchProxy.Create<IPlaySessionInfoProvider, SessionInfo>();
			((SessionInfo)(object)session).Config = m_config;
			ServicesByType.AddService(typeof(IPlaySessionInfoProvider), session);
			IProgressStatsProvider stats = ServicesByType.GetService<IProgressStatsProvider>();
			// Both games come from different minigames and are both flagged insane. The test
			// expects AllInsane to lead.
			List<GameResultInfo> results = new List<GameResultInfo> {
				new GameResultInfo(PlaySessionMode.CustomWorkout, m_config) { gameId = GAME, insaneRound = true },
				new GameResultInfo(PlaySessionMode.CustomWorkout, m_config) { gameId = "Solo", insaneRound = true } };
			try
			{
				Flow.MostImportantResult best = new Flow.ResultsAttributeWeightCalculator().GetCompositeResultsBestAttribute(results, session,
					stats, new SessionState(stats, session.Metrics));

				Assert.AreEqual(Flow.ImportantResultAttribute.AllInsane, best.MostImportantAttribute);
			}
			finally
			{
				ServicesByType.RemoveService(typeof(IPlaySessionInfoProvider));
				if (running != null)
				{
					ServicesByType.AddService(typeof(IPlaySessionInfoProvider), running);
				}
			}
		}
	}
}
