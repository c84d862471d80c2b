using NUnit.Framework;
using ZENLALIA.Perks;

namespace ZENLALIA.Tests.Game
{
	/// <summary>
	/// The end-game perk rolls kept for a minigame by StandardRandomUseResultProvider, as
	/// PerkExecutionHelper stores and reads them on the results screen.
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
	}
}
