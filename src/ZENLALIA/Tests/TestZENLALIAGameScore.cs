/*
 * Unit tests for ZENLALIAGameScoreRule, which runs a "game_score" transaction. Each test builds a
 * rule from a ResourceMgr and a RuntimeEnvMgr, packs a play result into a string dictionary of raw
 * parameters, wraps it in TransactionParams and executes it against a starting UserState, a
 * BasicState that collects the changes, and a MetricsContainer. Failure tests blank or null one
 * parameter, or leave the "tokens" resource unregistered, and expect success to be false. Reward
 * tests read the token count from the diff state and compare it with sums of the constants below,
 * which CreatePopulatedRuntimeEnv loads as runtime vars.
 */
using System.Collections.Generic;
using NUnit.Framework;
using ZENLALIA;
using ZENLALIA.Content;
using Brimenex;
using Brimenex.State;
using Brimenex.GameMetrics;
using Brimenex.Resources;
using Brimenex.Transactions;
using Brimenex.Commands;

namespace ZENLALIA.Tests
{
    /// <summary>
    /// There is no shared setup; every test builds its own rule, state and metrics, and m_metrics
    /// is written only by the string overload of GetScoreRuleResults.
    /// </summary>
    [TestFixture]
    public class TestZENLALIAGameScore
    {
		/// <summary>
		/// Insane-round thresholds, registered as the insane_round_*_min vars. The expectations
		/// treat a count at or above a tier's minimum as earning that tier's reward; for example,
		/// 11 rounds reaches mid (10) but not high (20).
		/// </summary>
		protected const int insaneRoundLowMin = 0;
		protected const int insaneRoundMidMin = 10;
		protected const int insaneRoundHighMin = 20;

		/// <summary>
		/// Token rewards that the expected totals are built from. CreatePopulatedRuntimeEnv
		/// registers each one under a runtime var name, except tokensWorkout, which no helper
		/// registers.
		/// </summary>
		protected const int tokensSingleGame = 9;
		protected const int tokensWorkout = 12;
		protected const int tokensFlawless = 10;
		protected const int tokensBonus1 = 6;			// Desert
		protected const int tokensBonus2 = 8;			// Car
		protected const int tokensBonus3 = 12;			// Lava
		protected const int tokensBonus4 = 15;			// Pizza
		protected const int tokensBonus5 = 25;			// Monet
		/// <summary>
		/// Reward per insane-round tier. The low tier pays 0 and insaneRoundLowMin is also 0, so
		/// terms built from either add nothing to the expected totals.
		/// </summary>
		protected const int tokensInsaneRoundsLow = 0;
		protected const int tokensInsaneRoundsMid = 25;
		protected const int tokensInsaneRoundsHigh = 40;
        /// <summary>
        /// Recreated on every call to the string overload of GetScoreRuleResults, so it only ever
        /// holds the metrics of the latest such call.
        /// </summary>
        protected MetricsContainer m_metrics;

        [TestAttribute]
        public void TestMissingMiniGameFail()
        {
            Assert.IsFalse(GetScoreRuleResults(CreateRule(), new UserState(), new BasicState(), new MetricsContainer(), (string)null, PlaySessionMode.QuickGame, false, 1000, 3, 5, 1, 0, 60, 4).success);
            Assert.IsFalse(GetScoreRuleResults(CreateRule(), new UserState(), new BasicState(), new MetricsContainer(), string.Empty, PlaySessionMode.QuickGame, false, 1000, 3, 5, 1, 0, 60, 4).success);
        }

        [TestAttribute]
        public void TestMissingGameModeFail()
        {
            Assert.IsFalse(GetScoreRuleResults(CreateRule(), new UserState(), new BasicState(), "Directions", string.Empty, "false", "1000", "3", "5", "1", "0", "60", "4").success);
        }

        [TestAttribute]
        public void TestMissingFlawlessFail()
        {
            Assert.IsFalse(GetScoreRuleResults(CreateRule(), new UserState(), new BasicState(), "Directions", "single_game", string.Empty, "1000", "3", "5", "1", "0", "60", "4").success);
        }

        [TestAttribute]
        public void TestMissingScoreFail()
        {
            Assert.IsFalse(GetScoreRuleResults(CreateRule(), new UserState(), new BasicState(), "Directions", "single_game", "false", string.Empty, "3", "5", "1", "0", "60", "4").success);
        }

        [TestAttribute]
        public void TestMissingHitsFail()
        {
            Assert.IsFalse(GetScoreRuleResults(CreateRule(), new UserState(), new BasicState(), "Directions", "single_game", "false", "1000", string.Empty, "5", "1", "0", "60", "4").success);
        }

        [TestAttribute]
        public void TestMissingMissesFail()
        {
            Assert.IsFalse(GetScoreRuleResults(CreateRule(), new UserState(), new BasicState(), "Directions", "single_game", "false", "1000", "3", string.Empty, "1", "0", "60", "4").success);
        }

        [TestAttribute]
        public void TestMissingBonusLevelFail()
        {
            Assert.IsFalse(GetScoreRuleResults(CreateRule(), new UserState(), new BasicState(), "Directions", "single_game", "false", "1000", "3", "5", string.Empty, "0", "60", "4").success);
        }

        [TestAttribute]
        public void TestMissingInsaneRoundsFail()
        {
            Assert.IsFalse(GetScoreRuleResults(CreateRule(), new UserState(), new BasicState(), "Directions", "single_game", "false", "1000", "3", "5", "1", string.Empty, "60", "4").success);
        }

        [TestAttribute]
        public void TestTokensNotRegisteredFail()
        {
            Assert.IsFalse(GetScoreRuleResults(CreateRule(), new UserState(), new BasicState(), new MetricsContainer(), "Directions", PlaySessionMode.QuickGame, true, 1000, 3, 5, 3, 0, 60, 4).success);
        }

        [TestAttribute]
        public void TestNoFail()
        {
            ResourceMgr resourceMgr = new ResourceMgr();
            resourceMgr.AddResource(new GameResource("tokens", 0));

            Assert.IsTrue(GetScoreRuleResults(CreateRule(resourceMgr, new RuntimeEnvMgr()), new UserState(), new BasicState(), new MetricsContainer(), "Directions", PlaySessionMode.QuickGame, true, 1000, 3, 5, 3, 0, 60, 4).success);
        }

        [TestAttribute]
        public void TestEarnedTokens()
        {
			ResourceMgr resourceMgr = new ResourceMgr();
            resourceMgr.AddResource(new GameResource("tokens", 0));

            UserState state = new UserState();
            MetricsContainer metrics = new MetricsContainer();

            {
                BasicState diff = new BasicState();

                // Quick game, not flawless, bonus level 3, 0 insane rounds (low tier): 9 per game
                // + 12 bonus + 0 = 21 tokens.
                GetScoreRuleResults(CreateRule(resourceMgr, CreatePopulatedRuntimeEnv()), state, diff, metrics, "Directions", PlaySessionMode.QuickGame, false, 1000, 3, 5, 3, 0, 60, 4);

                Assert.AreEqual(3 * insaneRoundLowMin + tokensSingleGame + tokensBonus3, diff.GetResourceCount("tokens"));
            }

            {
                BasicState diff = new BasicState();

				// Flawless at bonus level 2 with a lower score: 9 + 8 + 0 + 10 = 27 tokens.
				GetScoreRuleResults(CreateRule(resourceMgr, CreatePopulatedRuntimeEnv()), state, diff, metrics, "Directions", PlaySessionMode.QuickGame, true, 800, 3, 5, 2, 0, 60, 4);

				Assert.AreEqual(diff.GetResourceCount("tokens"), tokensSingleGame + tokensBonus2 + 2 * insaneRoundLowMin + tokensFlawless);

                // The metrics are shared with the first block, so the best score stays at that
                // block's 1000 rather than this call's 800, and the expected last_stars of 2
                // equals this call's bonus level.
                Assert.AreEqual(1000, metrics.IntMetrics.GetMetric(ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}_best_score", "Directions")));
                Assert.AreEqual(2f, metrics.FloatMetrics.GetMetric(ZENLALIARuleConsts.GetMiniGameSpecificMetric("{0}_last_stars", "Directions")));
            }

            {
                BasicState diff = new BasicState();

				// Custom workout, flawless, bonus level 5: 12 + 25 + 0 + 10 = 47 tokens.
				GetScoreRuleResults(CreateRule(resourceMgr, CreatePopulatedRuntimeEnv()), state, diff, metrics, "Directions", PlaySessionMode.CustomWorkout, true, 1000, 3, 5, 5, 0, 60, 4);

				Assert.AreEqual(diff.GetResourceCount("tokens"), tokensWorkout + tokensBonus5 + 2 * insaneRoundLowMin + tokensFlawless);
            }

            {
                BasicState diff = new BasicState();

                // Here 11 insane rounds reach the mid threshold of 10 but not the high one of 20:
                // 12 + 25 + 25 + 0 = 62 tokens.
                GetScoreRuleResults(CreateRule(resourceMgr, CreatePopulatedRuntimeEnv()), state, diff, metrics, "Directions", PlaySessionMode.CustomWorkout, false, 1000, 3, 5, 5, 11, 60, 4);

				Assert.AreEqual(diff.GetResourceCount("tokens"), tokensWorkout + tokensBonus5 + tokensInsaneRoundsMid + tokensInsaneRoundsLow);
            }
        }

        [TestAttribute]
        public void TestEarnedTokensDoubleForMiniGame()
        {
            ResourceMgr resourceMgr = new ResourceMgr();
            resourceMgr.AddResource(new GameResource("tokens", 0));

            UserState state = new UserState();
            MetricsContainer metrics = new MetricsContainer();
            // This environment holds the global vars plus Directions-specific copies at double
            // value, and both blocks below use it.
            RuntimeEnvMgr env = CreatePopulatedRuntimeEnvWithDoubleValuesForMiniGame("Directions");

            // Quick game, flawless, bonus level 5 and 21 insane rounds (high tier): 9 + 25 + 10 +
            // 40 = 84.
            int defaultTokens = 84;

            // Test the mini game with doubled rewards.
            {
                BasicState diff = new BasicState();

				// Directions has mini-game-specific vars, so every part of the reward doubles,
				// giving 168.
				GetScoreRuleResults(CreateRule(resourceMgr, env), state, diff, metrics, "Directions", PlaySessionMode.QuickGame, true, 1000, 3, 5, 5, 21, 60, 4);

                Assert.AreEqual(2 * defaultTokens, diff.GetResourceCount("tokens"));
            }

            // Test another mini game with default rewards.
            {
                BasicState diff = new BasicState();

                // No vars exist for AnotherGame; the expectation of 84 shows the rule then uses
                // the global values.
                GetScoreRuleResults(CreateRule(resourceMgr, env), state, diff, metrics, "AnotherGame", PlaySessionMode.QuickGame, true, 1000, 3, 5, 5, 21, 60, 4);

                Assert.AreEqual(defaultTokens, diff.GetResourceCount("tokens"));
            }
        }

		/// <summary>
		/// Registers every reward and threshold constant as a string runtime var. Bonus names are
		/// built by concatenation, so level 3 reads tokens_bonus3. tokensWorkout gets no var here,
		/// so the CustomWorkout expectations rely on the rule itself yielding 12.
		/// </summary>
		protected RuntimeEnvMgr CreatePopulatedRuntimeEnv()
		{
			RuntimeEnvMgr runtimeEnvMgr = new RuntimeEnvMgr();
			runtimeEnvMgr.AddVar("tokens_per_minigame", tokensSingleGame.ToString());
			runtimeEnvMgr.AddVar("tokens_flawless", tokensFlawless.ToString());
			runtimeEnvMgr.AddVar("tokens_bonus" + 1, tokensBonus1.ToString());
			runtimeEnvMgr.AddVar("tokens_bonus" + 2, tokensBonus2.ToString());
			runtimeEnvMgr.AddVar("tokens_bonus" + 3, tokensBonus3.ToString());
			runtimeEnvMgr.AddVar("tokens_bonus" + 4, tokensBonus4.ToString());
			runtimeEnvMgr.AddVar("tokens_bonus" + 5, tokensBonus5.ToString());

			runtimeEnvMgr.AddVar("tokens_insane_rounds_low", tokensInsaneRoundsLow.ToString());
			runtimeEnvMgr.AddVar("tokens_insane_rounds_mid", tokensInsaneRoundsMid.ToString());
			runtimeEnvMgr.AddVar("tokens_insane_rounds_high", tokensInsaneRoundsHigh.ToString());

			runtimeEnvMgr.AddVar("insane_round_low_min", insaneRoundLowMin.ToString());
			runtimeEnvMgr.AddVar("insane_round_mid_min", insaneRoundMidMin.ToString());
			runtimeEnvMgr.AddVar("insane_round_high_min", insaneRoundHighMin.ToString());

			return runtimeEnvMgr;
		}

		/// <summary>
		/// Starts from the global set and adds names built by
		/// ZENLALIARuleConsts.GetMiniGameSpecificVar for _minigame, each at twice the global value.
		/// The insane_round_*_min thresholds get no mini-game-specific copy, and the doubled low
		/// tier is still 0.
		/// </summary>
		protected RuntimeEnvMgr CreatePopulatedRuntimeEnvWithDoubleValuesForMiniGame(string _minigame)
		{
			RuntimeEnvMgr runtimeEnvMgr = CreatePopulatedRuntimeEnv();
			runtimeEnvMgr.AddVar(ZENLALIARuleConsts.GetMiniGameSpecificVar("tokens_per_minigame", _minigame), (tokensSingleGame * 2).ToString());
			runtimeEnvMgr.AddVar(ZENLALIARuleConsts.GetMiniGameSpecificVar("tokens_flawless", _minigame), (tokensFlawless * 2).ToString());
			runtimeEnvMgr.AddVar(ZENLALIARuleConsts.GetMiniGameSpecificVar("tokens_bonus" + 1, _minigame), (tokensBonus1 * 2).ToString());
			runtimeEnvMgr.AddVar(ZENLALIARuleConsts.GetMiniGameSpecificVar("tokens_bonus" + 2, _minigame), (tokensBonus2 * 2).ToString());
			runtimeEnvMgr.AddVar(ZENLALIARuleConsts.GetMiniGameSpecificVar("tokens_bonus" + 3, _minigame), (tokensBonus3 * 2).ToString());
			runtimeEnvMgr.AddVar(ZENLALIARuleConsts.GetMiniGameSpecificVar("tokens_bonus" + 4, _minigame), (tokensBonus4 * 2).ToString());
			runtimeEnvMgr.AddVar(ZENLALIARuleConsts.GetMiniGameSpecificVar("tokens_bonus" + 5, _minigame), (tokensBonus5 * 2).ToString());

			runtimeEnvMgr.AddVar(ZENLALIARuleConsts.GetMiniGameSpecificVar("tokens_insane_rounds_low", _minigame), (tokensInsaneRoundsLow * 2).ToString());
			runtimeEnvMgr.AddVar(ZENLALIARuleConsts.GetMiniGameSpecificVar("tokens_insane_rounds_mid", _minigame), (tokensInsaneRoundsMid * 2).ToString());
			runtimeEnvMgr.AddVar(ZENLALIARuleConsts.GetMiniGameSpecificVar("tokens_insane_rounds_high", _minigame), (tokensInsaneRoundsHigh * 2).ToString());
			return runtimeEnvMgr;
		}

        /// <summary>
        /// Builds a rule with empty managers, with no "tokens" resource and no vars, as the failure
        /// tests need.
        /// </summary>
        protected ZENLALIAGameScoreRule CreateRule()
        {
            return CreateRule(new ResourceMgr(), new RuntimeEnvMgr());
        }

        /// <summary>
        /// Each rule gets its own new MetricModifyHelper.
        /// </summary>
        protected ZENLALIAGameScoreRule CreateRule(ResourceMgr _resourceMgr, RuntimeEnvMgr _runtimeEnv)
        {
            return new ZENLALIAGameScoreRule(_resourceMgr, _runtimeEnv, new MetricModifyHelper());
        }

		/// <summary>
		/// Typed entry point. CreateRawParams turns the values into strings, and the result is
		/// wrapped as a game_score transaction and executed against the caller's state, diff and
		/// metrics. Token changes land in _diffState, which the tests read.
		/// </summary>
		protected RuleExecutionResult GetScoreRuleResults(ZENLALIAGameScoreRule _rule, UserState _startingState, BasicState _diffState, 
											MetricsContainer _metrics, string _minigame, PlaySessionMode _mode, bool _flawless, 
											int _score, int _hits, int _misses, float _bonusLevel, int _insaneRounds, int _duration, int _maxStreak)
		{
			Dictionary<string, string> rawParams = CreateRawParams(_minigame, _mode, _flawless, _score, _hits, _misses, _bonusLevel, _insaneRounds, _duration, _maxStreak);
			TransactionParams parameters = CreateTransactionParams(rawParams);
			RuleExecutionResult results = _rule.ExecuteTransaction(parameters, _startingState, _diffState, _metrics);
			return results;
		}

        /// <summary>
        /// String entry point for blank or malformed input. The values go into the dictionary
        /// exactly as given, and a new m_metrics is used on each call, replacing the previous
        /// container.
        /// </summary>
        public RuleExecutionResult GetScoreRuleResults(ZENLALIAGameScoreRule _rule, UserState _startingState, BasicState _diffState, string _minigame, string _mode, string _flawless, string _score, string _hits, string _misses, string _bonusLevel, string _insaneRounds, string _duration, string _maxStreak)
        {
            m_metrics = new MetricsContainer();

            Dictionary<string, string> rawParams = CreateRawParams(_minigame, _mode, _flawless, _score, _hits, _misses, _bonusLevel, _insaneRounds, _duration, _maxStreak);

            TransactionParams parameters = CreateTransactionParams(rawParams);

            RuleExecutionResult results = _rule.ExecuteTransaction(parameters, _startingState, _diffState, m_metrics);

            return results;
        }

        /// <summary>
        /// Names the transaction game_score and passes null as the second argument.
        /// </summary>
        protected TransactionParams CreateTransactionParams(Dictionary<string, string> _rawParams)
        {
            TransactionParams parameters = new TransactionParams("game_score", null, _rawParams);
            return parameters;
        }

        /// <summary>
        /// Maps each value to the key the rule reads; _maxStreak is stored under longest_streak.
        /// The keys are fixed and distinct, so Add never meets a duplicate, and null values are
        /// kept as they are.
        /// </summary>
        protected Dictionary<string, string> CreateRawParams(string _minigame, string _mode, string _flawless, string _score, string _hits, string _misses, string _bonusLevel, string _insaneRounds, string _duration, string _maxStreak)
        {
            Dictionary<string, string> rawParams = new Dictionary<string, string>();
            rawParams.Add("mini_game", _minigame);
            rawParams.Add("mode", _mode);
            rawParams.Add("flawless", _flawless);
            rawParams.Add("score", _score);
            rawParams.Add("hits", _hits);
            rawParams.Add("misses", _misses);
            rawParams.Add("bonus_level", _bonusLevel);
            rawParams.Add("insane_rounds", _insaneRounds);
            rawParams.Add("duration", _duration);
            rawParams.Add("longest_streak", _maxStreak);
            return rawParams;
        }

		/// <summary>
		/// Converts the mode through ZENLALIAConsts.GetPlaySessionTypeName. bool.ToString gives
		/// True or False, and the float bonus level is formatted with the current culture, so 3f
		/// becomes "3".
		/// </summary>
		protected Dictionary<string, string> CreateRawParams(string _minigame, PlaySessionMode _mode, bool _flawless, int _score, int _hits, int _misses, float _bonusLevel, int _insaneRounds, int _duration, int _maxStreak)
		{
			return CreateRawParams(_minigame, ZENLALIAConsts.GetPlaySessionTypeName(_mode), _flawless.ToString(), _score.ToString(), _hits.ToString(), _misses.ToString(), _bonusLevel.ToString(), _insaneRounds.ToString(), _duration.ToString(), _maxStreak.ToString());
		}
    }
}
