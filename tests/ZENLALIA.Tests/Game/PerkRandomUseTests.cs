using System;
using NUnit.Framework;
using Brimenex.Resources;
using TinyJSON;
using ValleRia.Utils.Time;
using ZENLALIA.Perks;
using ZENLALIA.Tests.Minigames;

namespace ZENLALIA.Tests.Game
{
	/// <summary>
	/// The end-game perk rolls kept for a minigame by StandardRandomUseResultProvider, as
	/// PerkExecutionHelper stores and reads them on the results screen; and a perk resource's effects as
	/// LumContextConverter builds them and their executors apply them in a game.
	/// </summary>
	[TestFixture]
	public class PerkRandomUseTests
	{
		[Test]
		public void AFailedEndGameRollIsKeptForItsGameAndNotRolledAgain()
		{
			StandardRandomUseResultProvider provider = new StandardRandomUseResultProvider();
			EndGameTokensEffect tokens = new EndGameTokensEffect(2f);

			provider.HandleEffectRandomUseResult("Directions", "TokenMultiplier", tokens, PerkUtils.GetRandomUseResult(false));

			Assert.AreEqual(RandomUseCalcResult.Blocked, provider.GetStoredRandomUseResult("Directions", "TokenMultiplier", tokens));
		}

		[Test]
		public void AStartOfGameTimeExtensionAddsItsSecondsOneSecondIntoTheGame()
		{
			MinigameTestSetup.Start();
			GameResource resource = new GameResource("TimeExtraSecondsStart_1", 1);
			resource.AddTrait(new ResourceTrait(PerkConsts.TIME_EXTENSION_START_TRAIT));
			resource.AddContext(new ContextParserTimeExtensionStart().ParseContext(JSON.Load("{\"time_bonus\": 5}")));
			LumContextConverter converter = new LumContextConverter();
			converter.ProcessPerkResource(resource);
			RawCountDown countdown = new RawCountDown(TimeSpan.FromSeconds(60), null);
			countdown.Tick(1.5f);

			AbstractPerkEffect effect = converter.AllBuilders[0].Create().RankEffects(1).Effects[0];
			TimeExtensionExecutor executor = (TimeExtensionExecutor)new ExecutorRepo().GetExecutorForEffect(effect);
			executor.SetCurrentSessionMode(PlaySessionMode.QuickGame);
			executor.SetCountdown(countdown);
			executor.Apply(effect, RandomUseCalcResult.Allowed);

			Assert.IsInstanceOf<TimeExtensionStartEffect>(effect);
			Assert.AreEqual(TimeSpan.FromSeconds(5), executor.TimeBonus.Reward.TimeBonus);
		}
	}
}
